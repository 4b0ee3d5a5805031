/*
 * Declares cancel and confirm delegates, each of which carries one object value.
 */
namespace Assets.Source.UI.Components
{
    public delegate void onCancel(object val);
    public delegate void onConfirm(object val);
}
