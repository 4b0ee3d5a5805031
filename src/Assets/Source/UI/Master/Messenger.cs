/*
 * Declares the onCar delegate, which takes an object value, and a parameterless onStart.
 */
namespace Assets.Source.UI.Master
{
    public delegate void onCar(object val);
    public delegate void onStart();
}
