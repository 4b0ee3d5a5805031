/*
 * Abstract base for the UI panels. Each panel carries its panel object, a slot button prefab and a
 * type tag, and the three virtual hooks do nothing unless a subclass overrides them.
 */
using UnityEngine;

namespace Assets.Source.UI.Base
{
    public abstract class BasePanel : MonoBehaviour
    {
        public enum PANEL_TYPE
        {
            CONTROL,
            SPECS_BAR,
            PAINT,
            WHEELS,
            UPGRADES,
            ADD_CASH,
            POP_UP_ADD_CASH,
            POP_UP,
            GAME_TYPE,
            LOCATION,
            SETTINGS,
            GAME_OVER
        }

        public GameObject panel;
        public GameObject slotButton;
        public PANEL_TYPE panelType;

        public virtual void initializePanel()
        {

        }

        public virtual void spawnSlotButtons()
        {

        }

        public virtual void reportActive(object val)
        {

        }
    }
}
