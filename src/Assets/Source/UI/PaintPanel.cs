/*
 * Builds one button per paint slot listed in CarsResourcesContainer, tints each with its slot's
 * garage paint color and keeps each button's lock image matching the slot's unlocked flag. Start
 * runs initializePanel, spawnSlotButtons, setButtonsAppearance and updateLockedButtons in that
 * order: spawning needs the template and slot array set first, and the last two index the button
 * lists that spawning fills. Update counts frames, not seconds, refreshing locks every 10 frames
 * and raising onActive with panelType every 30. OnEnable raises onEnable with a null argument.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.UI.Base;
using Assets.Source.DataControl.UI;
using Assets.Source.UI.Components;

/// <summary>
/// This class holds the paint win panel stuff.
/// </summary>
namespace Assets.Source.UI
{
    public class PaintPanel : BasePanel
    {
        public static event onPanel onEnable;
        public static event onPanel onActive;
        /// <summary>
        /// Slot i pairs with entry i of both button lists because spawnSlotButtons adds one button
        /// per slot in array order, and every lookup by i below depends on that.
        /// </summary>
        private PaintDataSlot[] paintSlotsObjects;

        private List<Button> paintButtonsObjs = new List<Button>();
        private List<PaintButton> paintButtons = new List<PaintButton>();

        /// <summary>
        /// Frame counters: after each reset the lock refresh runs again 10 frames later and the
        /// onActive report 30 frames later, about 6 and 2 times a second at 60 frames per second.
        /// </summary>
        private int counter;
        private int counterMax = 10;

        private int repeatCounter;
        private int repeatCounterMax = 30;

        

        public void OnEnable()
        {
            reportPanelEnable();
        }

        public void Start()
        {
            initializePanel();
            spawnSlotButtons();
            setButtonsAppearance();
            updateLockedButtons();
        }

       

        public void Update()
        {
            counter--;
            repeatCounter--;
            if (counter <= 0)
            {
                counter = counterMax;
                updateLockedButtons();
            }
            if (repeatCounter <= 0)
            {
                repeatCounter = repeatCounterMax;
                reportActive(panelType);
            }

        }

        public override void initializePanel()
        {
            panel = gameObject;
            slotButton = UiDataContainer.instance.paintSlotButton;
            paintSlotsObjects = CarsResourcesContainer.instance.paintDataSlots;
            counter = counterMax;
            repeatCounter = repeatCounterMax;
        }

        public override void spawnSlotButtons()
        {
            byte paintIndex;

            for (int i = 0; i < paintSlotsObjects.Length; i++)
            {
                paintIndex = (byte)i;
                GameObject button = Instantiate(slotButton, Vector3.zero, Quaternion.identity);
                button.name = "PaintSlotButton";
                // Passing false keeps the prefab's local layout under the panel instead of
                // preserving the world position it was spawned at.
                button.transform.SetParent(panel.transform, false);
                button.GetComponent<PaintButton>().initializeButton(paintIndex);
                addButtons(button.GetComponent<Button>(), button.GetComponent<PaintButton>());
            }
        }

        private void updateLockedButtons()
        {

            for (int i = 0; i < paintSlotsObjects.Length; i++)
            {
                if (!paintSlotsObjects[i].paintSpecs.isUnlocked)
                {
                    // activeSelf is checked first so SetActive runs only when the lock state
                    // actually changes, not on every 10-frame pass.
                    if (!paintButtonsObjs[i].GetComponent<PaintButton>().lockImage.activeSelf)
                    {
                        paintButtonsObjs[i].GetComponent<PaintButton>().lockImage.SetActive(true);
                    }
                }
                else if (paintButtonsObjs[i].GetComponent<PaintButton>().lockImage.activeSelf)
                {
                    paintButtonsObjs[i].GetComponent<PaintButton>().lockImage.SetActive(false);
                }
            }
        }

        private void addButtons(Button button, PaintButton paintButton)
        {
            paintButtonsObjs.Add(button);
            paintButtons.Add(paintButton);
        }

        private void setButtonsAppearance()
        {
            for (int i = 0; i < paintButtons.Count; i++)
            {
                paintButtons[i].paintImage.color = paintSlotsObjects[i].paintObject.garagePaintColor;
            }
        }

        public override void reportActive(object val)
        {
            if (onActive != null)
            {
                onActive(val);
            }
        }

        private void reportPanelEnable()
        {
            if (onEnable != null)
            {
                // Listeners receive null here, unlike onActive, which gets the panel type.
                onEnable(null);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onEnable'");
            }
        }
    }
}
