/*
 * Handles cash purchases and upgrade pricing for the garage. On construction it reads the upgrade
 * step and base upgrade price from game preferences and subscribes to the buy-button events. A buy
 * request carries an item object and its price. If the profile has enough cash, the money is
 * taken, and the matching data slot at GarageMaster's current selection index is unlocked and its
 * price set to 0; otherwise the onPurchaseFailed event is raised. Upgrade prices grow linearly
 * with how many steps a stat sits above its default.
 */
using Assets.Source.DataControl.GamePreferences;
using Assets.Source.DataControl.Profile;
using Assets.Source.Utilities;
using Assets.Source.UI.Components;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.DataControl.CarsData.Components;

namespace Assets.Source.GarageSystem
{
    public class GarageMerchant : IMessaging
    {
        /// <summary>
        /// Raised by triggerAddCashPopUp with the price that could not be paid; being static, every
        /// listener hears every merchant.
        /// </summary>
        public static event onPurchase onPurchaseFailed;

        #region PURCHASE UPGRADES
        /// <summary>
        /// Both values are read once in the constructor, so later preference changes do not reach
        /// this instance's prices.
        /// </summary>
        private ushort upgradePercentage;
        private ushort initialUpgradePrice;

        private ushort _speedUpgradePrice;
        private ushort _handlingUpgradePrice;
        private ushort _brakingUpgradePrice;

        /// <summary>
        /// Copy of the last buy request, cleared by flushPurchaseData after each attempt whether it
        /// succeeds or fails.
        /// </summary>
        private object[] buyRequestData;
        private ushort objectPrice;

        /// <summary>
        /// Read from the profile on every access, so each check sees the current balance.
        /// </summary>
        public int CurrentCash
        {
            get
            {
                return ProfileDataContainer.instance.getUserCash();
            }
        }
        public ushort SpeedUpgradePrice
        {
            get { return _speedUpgradePrice; }
            private set { _speedUpgradePrice = value; }
        }
        public ushort HandlingUpgradePrice
        {
            get { return _handlingUpgradePrice; }
            private set { _handlingUpgradePrice = value; }
        }
        public ushort BrakingUpgradePrice
        {
            get { return _brakingUpgradePrice; }
            private set { _brakingUpgradePrice = value; }
        }
        #endregion

        #region MAIN METHODS
        public GarageMerchant()
        {
            subscribe();

            upgradePercentage = GamePrefsContainer.instance.upgradePercentage;
            initialUpgradePrice = GamePrefsContainer.instance.startUpgradePrice;
        }
        ~GarageMerchant()
        {
            unsubscribe();
        }
        /// <summary>
        /// Returns false without charging when price exceeds cash; otherwise it subtracts the price
        /// and returns true. Example: with cash 1000, a price of 1500 fails, and a price of 1000
        /// succeeds and leaves 0.
        /// </summary>
        public bool upgradeTransaction(ushort price)
        {
            if (price > CurrentCash)
                return false;

            if (price <= CurrentCash)
            {
                ProfileDataContainer.instance.subtractCash(price);

                return true;
            }
            return false;
        }

        /// <summary>
        /// args[0] is the item and args[1] must box a ushort price, since the unboxing cast accepts
        /// no other type.
        /// </summary>
        private void receiveBuyRequest(object[] args)
        {
            byte argsNum = (byte)args.Length;
            buyRequestData = new object[argsNum];

            for (byte i = 0; i < argsNum; i++)
            {
                buyRequestData[i] = args[i];
            }

            objectPrice = (ushort)buyRequestData[1];

            tryUnlockItem(buyRequestData[0], objectPrice);
        }
        /// <summary>
        /// Same check as upgradeTransaction, plus the purchase sound on success.
        /// </summary>
        private bool purchaseTransaction(ushort price)
        {
            if (price > CurrentCash)
                return false;

            if (price <= CurrentCash)
            {
                ProfileDataContainer.instance.subtractCash(price);

                Audio.Components.AudioObject.instance.playPurchaseSound();

                return true;
            }
            return false;
        }
        /// <summary>
        /// The item's type only chooses which slot list to unlock. The slot index comes from
        /// GarageMaster's current selection, not from purchaseObj.
        /// </summary>
        private void tryUnlockItem(object purchaseObj, ushort price)
        {
            if (purchaseTransaction(price))
            {
                byte temp;

                if (purchaseObj is PaintSpecifications)
                {
                    temp = GarageMaster.instance.paintSelectionIndex;

                    CarsResourcesContainer.instance.paintDataSlots[temp].paintSpecs.isUnlocked = true;
                    CarsResourcesContainer.instance.paintDataSlots[temp].paintSpecs.price = 0;
                }
                if (purchaseObj is WheelSpecifications)
                {
                    temp = GarageMaster.instance.wheelsSelectionIndex;

                    CarsResourcesContainer.instance.wheelsDataSlots[temp].wheelSpecs.isUnlocked = true;
                    CarsResourcesContainer.instance.wheelsDataSlots[temp].wheelSpecs.price = 0;
                }
                if (purchaseObj is CarDataSlot)
                {
                    temp = GarageMaster.instance.carSelectionIndex;

                    CarsResourcesContainer.instance.carsDataSlots[temp].carSpecs.isUnlocked = true;
                    CarsResourcesContainer.instance.carsDataSlots[temp].carSpecs.price = 0;
                }

                flushPurchaseData();
            }
            else
            {
                triggerAddCashPopUp(price); //Trigger "Add Cash" pop up
                flushPurchaseData();
            }
        }
        private void flushPurchaseData()
        {
            buyRequestData = null;
            objectPrice = 0;
        }
        #endregion

        public void triggerAddCashPopUp(object val)
        {
            if (onPurchaseFailed != null)
                onPurchaseFailed(val);
            else
                UnityEngine.Debug.LogWarning("No listeners found for event 'onPurchaseFailed'");
        }

        public void OnEnable()
        {
            //Do nothing
        }
        public void OnDisable()
        {
            //Do nothing
        }
        public void subscribe()
        {
            BuyButton.onBuyClicked += receiveBuyRequest;
            BuyCarButton.onBuyCarClick += receiveBuyRequest;
        }
        public void unsubscribe()
        {
            BuyButton.onBuyClicked -= receiveBuyRequest;
            BuyCarButton.onBuyCarClick -= receiveBuyRequest;
        }

        /// <summary>
        /// Integer division counts whole steps above the default. Example: default 40, current 65
        /// and upgradePercentage 10 give 25 / 10 = 2, plus 1 = 3.
        /// </summary>
        public ushort getNextUpgradeIndex(ushort defaultValue, ushort currentValue, ushort maxValue)
        {
            return (ushort)((currentValue - defaultValue) / upgradePercentage + 1);

            //return value for index -> nextUpgradeIndex
            //next upgrade index is always +1 to currentUpgrade
            //e.g default upgrade = 1 -> nextUpgrade = 2
        }
        /// <summary>
        /// Linear pricing: with index 3 and an initial price of 500, the upgrade costs 1500.
        /// </summary>
        public ushort getActualUpgradePrice(ushort upgradeIndex, ushort initialUpgradePrice)
        {
            return (ushort)(upgradeIndex * initialUpgradePrice);
        }

        /// <summary>
        /// Update current upgrade price
        /// </summary>
        /// <param name="selectionDefaultVal">Default value to compare with current</param>
        /// <param name="selectionCurrentVal">Current stats value</param>
        /// <param name="selectionMaxVal">Maximum stats value available</param>
        /// <returns>Cost of the requested upgrade</returns>
        public ushort updateUpgradePriceForSelection(ushort selectionDefaultVal,
                                                     ushort selectionCurrentVal,
                                                     ushort selectionMaxVal)
        {
            ushort upgradeIndex = getNextUpgradeIndex(selectionDefaultVal, selectionCurrentVal, selectionMaxVal);
            ushort upgradePrice = getActualUpgradePrice(upgradeIndex, initialUpgradePrice);

            return upgradePrice;
        }
    }
}
