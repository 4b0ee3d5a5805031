/*
 * Contract with parameterless subscribe and unsubscribe methods, named IMessaging.
 */
namespace Assets.Source.Utilities
{
    public interface IMessaging
    {
        void subscribe();
        void unsubscribe();
    }
}
