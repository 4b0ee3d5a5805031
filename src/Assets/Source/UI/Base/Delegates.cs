/*
 * Declares button and panel delegates whose payload arguments default to null.
 */
namespace Assets.Source.UI.Base
{
    public delegate void onButton(object data = null);
    public delegate void onButtonExt(object[] datas = null);
    public delegate void onPanel(object val = null);
}
