/*
 * Builds one button per wheel data slot under this panel, gives each button that slot's icon and a
 * fixed tint set, and keeps each button's lock image in step with whether that wheel is unlocked.
 * Start runs its steps in order: initializePanel fetches the button prefab and the slot array,
 * spawnSlotButtons fills wheelsButtons in slot order, and the later steps read button i together
 * with slot i. Update then works on frame counts, refreshing locks and raising onActive at fixed
 * intervals.
 */
namespace Assets.Source.UI {
    using System.Collections.Generic;
    using TrafficRacerUtility;
    using UnityEngine;
    using UnityEngine.UI;
    using Assets.Source.UI.Base;
    using Assets.Source.Utilities;
    using Assets.Source.UI.Components;
    using Assets.Source.DataControl.UI;
    using Assets.Source.DataControl.CarsData.Components;
    using Assets.Source.DataControl.VehiclesData;

    public class WheelsPanel : BasePanel {

        /// <summary>
        /// Slot array taken from CarsResourcesContainer; its index order is the order in which
        /// buttons are spawned and looked up.
        /// </summary>
        WheelDataSlot[] wheelsSlotsObjects;
        int counter;
        int repeatCounter;

        public static event onPanel onActive;
        public static event onPanel onEnable;

        List<Button> wheelsButtons = new List<Button>();

        /// <summary>
        /// Intervals are counted in frames, not seconds, so at 60 frames per second the lock
        /// refresh runs six times a second and onActive fires twice.
        /// </summary>
        int counterMax = 10;
        int repeatCounterMax = 30;

        public void OnEnable() {
            // Runs on every enable, including the first, which comes before Start; with no
            // subscribers only a warning is logged.
            reportPanelEnable();
        }

        public void Start() {
            initializePanel();
            spawnSlotButtons();
            setButtonsAppearance();

            updateLockedButtons();
        }

        public void Update() {
            counter--;
            repeatCounter--;

            if(counter <= 0) {
                counter = counterMax;
                updateLockedButtons();
            }

            if(repeatCounter <= 0) {
                repeatCounter = repeatCounterMax;
                reportActive(panelType);
            }
        }

        public override void initializePanel() {
            panel = this.gameObject;
            slotButton = UiDataContainer.instance.wheelSlotButton;
            wheelsSlotsObjects = CarsResourcesContainer.instance.wheelsDataSlots;

            counter = counterMax;
            repeatCounter = repeatCounterMax;
        }

        public override void spawnSlotButtons() {
            byte spawnNumber = 0;

            for(int i = 0; i < wheelsSlotsObjects.Length; i++) {
                // The cast keeps the low eight bits, so an index of 256 would pass 0 to the
                // button.
                spawnNumber = (byte)i;

                GameObject gObj = GameObject.Instantiate(slotButton, Vector3.zero, Quaternion.identity);
                gObj.name = "WheelSlotButton";
                gObj.transform.SetParent(panel.transform, false);
                gObj.GetComponent<WheelButton>().initializeButton(spawnNumber);

                // Adding in loop order keeps wheelsButtons[i] paired with wheelsSlotsObjects[i],
                // which updateLockedButtons and setButtonsAppearance rely on.
                addButtons(gObj.GetComponent<Button>());
            }
        }

        void updateLockedButtons() {
            for(int i = 0; i < wheelsSlotsObjects.Length; i++) {
                if(!wheelsSlotsObjects[i].wheelSpecs.isUnlocked) {
                    if(!wheelsButtons[i].GetComponent<WheelButton>().lockImage.activeSelf) {
                        wheelsButtons[i].GetComponent<WheelButton>().lockImage.SetActive(true);
                    }
                } else {
                    if(wheelsButtons[i].GetComponent<WheelButton>().lockImage.activeSelf) {
                        wheelsButtons[i].GetComponent<WheelButton>().lockImage.SetActive(false);
                    }
                }
            }
        }

        void addButtons(Button button) {
            wheelsButtons.Add(button);
        }

        void setButtonsAppearance() {
            // A fresh ColorBlock leaves unset fields such as fadeDuration at zero, and as a struct
            // it is copied into each button on assignment.
            ColorBlock cBlock = new ColorBlock();

            for(int i = 0; i < wheelsButtons.Count; i++) {
                wheelsButtons[i].gameObject.GetComponent<WheelButton>().mainImage.sprite = wheelsSlotsObjects[i].wheelObject.wheelIconSprite;

                cBlock.normalColor = Color.white;
                cBlock.highlightedColor = Color.white;
                cBlock.pressedColor = new Color(0.75f, 0.75f, 0.75f, 1.0f);
                cBlock.disabledColor = new Color(0.75f, 0.75f, 0.75f, 0.5f);
                cBlock.colorMultiplier = 1.0f;

                wheelsButtons[i].colors = cBlock;
            }
        }

        public override void reportActive(object val) {
            if(onActive != null) {
                onActive(val);
            }
        }

        void reportPanelEnable() {
            if(onEnable != null) {
                onEnable(null);
            } else {
                Debug.LogWarning("No listeners found for event 'onEnable'");
            }
        }

    }
}
