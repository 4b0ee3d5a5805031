/*
 * Declares a UI purchase delegate that passes an array of objects.
 */
namespace Assets.Source.UI
{
    public delegate void onPurchase(object[] args);
}
