/*
 * Builds three upgrade buttons, for speed, handling and braking, from UiDataContainer's upgrade
 * template and keeps their price labels and full markers in step with GarageMaster. Start must run
 * initializePanel, spawnSlotButtons and setButtonsAppearance in that order: spawning needs the
 * panel and template, and appearance uses the button fields that spawning fills. Update refreshes
 * prices and full markers every 10 frames. OnEnable calls reportActive, which raises the static
 * onEnable event with panelType or logs a warning when nothing listens.
 */
using System.Collections.Generic;
using Assets.Source.DataControl.UI;
using Assets.Source.GarageSystem;
using Assets.Source.UI.Base;
using Assets.Source.UI.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI
{
    /// <summary>
    /// This class holds the upgrades win panel stuff.
    /// </summary>
    public class UpgradesPanel : BasePanel
    {
        /// <summary>
        /// Static, so listeners hear every instance; it is raised from reportActive rather than
        /// from an onActive event.
        /// </summary>
        public static event onPanel onEnable;

        private Button speedUpgradeButton;
        private Button handlingUpgradeButton;
        private Button brakingUpgradeButton;

        /// <summary>
        /// Last prices copied from GarageMaster; they are only used to fill the labels.
        /// </summary>
        ushort speedUpgradePrice;
        ushort handlingUpgradePrice;
        ushort brakingUpgradePrice;

        Text speedPriceText;
        Text handlingPriceText;
        Text brakingPriceText;

        private int counter;
        private int counterMax = 10;

        /// <summary>
        /// Collects the three buttons in spawn order: speed, handling, braking.
        /// </summary>
        private List<Button> upgradesButtons = new List<Button>();

        public void OnEnable()
        {
            reportActive(panelType);
        }

        public void Start()
        {
            initializePanel();
            spawnSlotButtons();
            setButtonsAppearance();
        }

        public void Update()
        {
            // Start sets counter to 10, so the first refresh lands on the tenth frame; until then
            // the price labels show whatever text the template had.
            counter--;
            if (counter <= 0)
            {
                counter = counterMax;
                updatePriceLabels();
                maxUpgradeCheck();
            }


        }

        private void updatePriceLabels()
        {
            // Prices are re-read on each refresh, so any change to GarageMaster's prices shows
            // within 10 frames.
            speedUpgradePrice = GarageMaster.instance.speedUpgradePrice;
            handlingUpgradePrice = GarageMaster.instance.handlingUpgradePrice;
            brakingUpgradePrice = GarageMaster.instance.brakingUpgradePrice;

            speedPriceText.text = speedUpgradePrice.ToString();
            handlingPriceText.text = handlingUpgradePrice.ToString();
            brakingPriceText.text = brakingUpgradePrice.ToString();
        }

        public override void initializePanel()
        {
            // Using this object as the panel makes the spawned buttons its children.
            panel = gameObject;
            slotButton = UiDataContainer.instance.upgradeButton;
            counter = counterMax;
        }

        public override void spawnSlotButtons()
        {
            //instantiate prefabs
            GameObject speedButton = Instantiate(slotButton, Vector3.zero, Quaternion.identity);
            // Each button goes through the same steps: instantiate the template, name it, parent
            // it with its local layout kept, tell its UpgradeButton which stat it serves, then
            // cache the Button and the price Text that updatePriceLabels writes to.
            speedButton.name = "SpeedUpgradeButton";
            speedButton.transform.SetParent(panel.transform, false);
            speedButton.GetComponent<UpgradeButton>().initializeButton(UpgradeButton.UPGRADE_TYPE.SPEED);
            addButtons(speedButton.GetComponent<Button>());

            speedUpgradeButton = speedButton.GetComponent<Button>();
            // The price Text cached here is the same object that maxUpgradeCheck hides and shows.
            speedPriceText = speedButton.GetComponent<UpgradeButton>().upgradePrice;

            GameObject handlingButton = Instantiate(slotButton, Vector3.zero, Quaternion.identity);
            handlingButton.name = "HandlingUpgradeButton";
            handlingButton.transform.SetParent(panel.transform, false);
            handlingButton.GetComponent<UpgradeButton>().initializeButton(UpgradeButton.UPGRADE_TYPE.HANDLING);
            addButtons(handlingButton.GetComponent<Button>());
            handlingUpgradeButton = handlingButton.GetComponent<Button>();
            handlingPriceText = handlingButton.GetComponent<UpgradeButton>().upgradePrice;

            GameObject brakingButton = Instantiate(slotButton, Vector3.zero, Quaternion.identity);
            brakingButton.name = "BrakingUpgradeButton";
            brakingButton.transform.SetParent(panel.transform, false);
            brakingButton.GetComponent<UpgradeButton>().initializeButton(UpgradeButton.UPGRADE_TYPE.BRAKING);
            addButtons(brakingButton.GetComponent<Button>());
            brakingUpgradeButton = brakingButton.GetComponent<Button>();
            brakingPriceText = brakingButton.GetComponent<UpgradeButton>().upgradePrice;
        }

        private void addButtons(Button button)
        {
            // The only place upgradesButtons grows; it holds the Button components, not the
            // UpgradeButton ones.
            upgradesButtons.Add(button);
        }

        private void setButtonsAppearance()
        {
            Sprite sprite;
            UpgradeButton upgradeButton;
            ColorBlock colorBlock;

            // Built once and assigned to all three buttons; ColorBlock is a struct, so each button
            // gets its own copy. As a new struct its fadeDuration stays 0, so color changes are
            // instant.
            colorBlock = new ColorBlock();
            colorBlock.normalColor = Color.white;
            colorBlock.highlightedColor = Color.white;
            // Pressed is 75 percent grey, and disabled is the same grey at half opacity.
            colorBlock.pressedColor = new Color(0.75F, 0.75F, 0.75F, 1F);
            colorBlock.disabledColor = new Color(.75F, 0.75F, 0.75F, 0.5F);
            colorBlock.colorMultiplier = 1;

            // Each button gets its stat's sprite from UiDataContainer on its mainImage.
            sprite = UiDataContainer.instance.speedUpgradeSprite;
            upgradeButton = speedUpgradeButton.GetComponent<UpgradeButton>();
            upgradeButton.mainImage.sprite = sprite;
            speedUpgradeButton.colors = colorBlock;

            sprite = UiDataContainer.instance.handlingUpgradeSprite;
            upgradeButton = handlingUpgradeButton.GetComponent<UpgradeButton>();
            upgradeButton.mainImage.sprite = sprite;
            handlingUpgradeButton.colors = colorBlock;

            sprite = UiDataContainer.instance.brakingUpgradeSprite;
            upgradeButton = brakingUpgradeButton.GetComponent<UpgradeButton>();
            upgradeButton.mainImage.sprite = sprite;
            brakingUpgradeButton.colors = colorBlock;
        }

        private void maxUpgradeCheck()
        {
            bool isSpeedUpgradeFull = GarageMaster.instance.isCurrentSpeedUpgradeFull;
            bool isHandlingUpgradeFull = GarageMaster.instance.isCurrentHandlingUpgradeFull;
            bool isBrakingUpgradeFull = GarageMaster.instance.isCurrentBrakingUpgradeFull;

            // Full: show the full image and hide the price, calling SetActive only when the state
            // differs. Not full: the price comes back only if the full image was showing;
            // otherwise both are left as they are.
            if (isSpeedUpgradeFull)
            {
                if (!speedUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.activeSelf)
                {
                    speedUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.SetActive(true);
                }
                if (speedUpgradeButton.GetComponent<UpgradeButton>().upgradePrice.gameObject.activeSelf)
                {
                    speedUpgradeButton.GetComponent<UpgradeButton>().upgradePrice.gameObject.SetActive(false);
                }
            }
            else if (speedUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.activeSelf)
            {
                speedUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.SetActive(false);
                speedUpgradeButton.GetComponent<UpgradeButton>().upgradePrice.gameObject.SetActive(true);
            }

            // Same rules as for speed, applied to handling.
            if (isHandlingUpgradeFull)
            {
                if (!handlingUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.activeSelf)
                {
                    handlingUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.SetActive(true);
                }
                if (handlingUpgradeButton.GetComponent<UpgradeButton>().upgradePrice.gameObject.activeSelf)
                {
                    handlingUpgradeButton.GetComponent<UpgradeButton>().upgradePrice.gameObject.SetActive(false);
                }
            }
            else if (handlingUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.activeSelf)
            {
                handlingUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.SetActive(false);
                handlingUpgradeButton.GetComponent<UpgradeButton>().upgradePrice.gameObject.SetActive(true);
            }

            // Same rules again, applied to braking.
            if (isBrakingUpgradeFull)
            {
                if (!brakingUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.activeSelf)
                {
                    brakingUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.SetActive(true);
                }
                if (brakingUpgradeButton.GetComponent<UpgradeButton>().upgradePrice.gameObject.activeSelf)
                {
                    brakingUpgradeButton.GetComponent<UpgradeButton>().upgradePrice.gameObject.SetActive(false);
                }
            }
            else if (brakingUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.activeSelf)
            {
                brakingUpgradeButton.GetComponent<UpgradeButton>().upgradeFullImage.gameObject.SetActive(false);
                brakingUpgradeButton.GetComponent<UpgradeButton>().upgradePrice.gameObject.SetActive(true);
            }
        }

        public override void reportActive(object val)
        {
            // Unlike PaintPanel, the panel type goes out on onEnable, and the warning is logged
            // each time the panel is enabled with no listener.
            if (onEnable != null)
            {
                onEnable(val);
            }
            else
            {
                Debug.LogWarning("No listeners found for event 'onEnable'");
            }
        }
    }
}
