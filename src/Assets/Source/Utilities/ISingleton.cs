/*
 * Contract with a single parameterless singleton method that returns nothing.
 */
namespace Assets.Source.Utilities
{
    public interface ISingleton
    {
        void singleton();
    }
}
