using Assets.Source.UI.Base;

namespace Assets.Source.UI
{
    /// <summary>
    /// This class holds the add cash win panel stuff.
    /// </summary>
    public class AddCashPanel : BasePanel
    {
        public void closePanel()
        {
            gameObject.SetActive(false);
        }
    }
}
