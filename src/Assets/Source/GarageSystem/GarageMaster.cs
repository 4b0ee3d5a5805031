/*
 * Drives the garage screen. At start it builds helper objects, spawns car bodies and paint objects
 * under new parent objects, and adds an auto-rotator. Each frame it does three things: it clamps
 * the car, wheel and paint selection indices and shows only the selected objects; it copies unlock
 * state, prices and specs for the selection from GarageSynchronizer; and it pushes the chosen
 * body, wheel, paint and stats back to it. UI events change the indices, request upgrades or reset
 * locked selections, and upgrades are paid through GarageMerchant and written through
 * GarageSynchronizer. Display values for stats, upgrade prices and item prices refresh only every
 * seventh frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Source.Utilities;
using Assets.Source.GarageSystem.Components;
using Assets.Source.UI.Master;
using Assets.Source.UI.Components;
using Assets.Source.UI;
using Assets.Source.DataControl.GamePreferences;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.VehiclesData;

namespace Assets.Source.GarageSystem
{
    /// <summary>
    /// Singleton MonoBehaviour; GarageMerchant reads the selection indices through the static
    /// instance when it unlocks a purchased item.
    /// </summary>
    public class GarageMaster : MonoBehaviour, IMessaging, ISingleton
    {
        /// <summary>
        /// Set by the first instance to run Awake; any later instance destroys its own game object
        /// instead.
        /// </summary>
        public static GarageMaster instance;

        /// <summary>
        /// Selection indices are changed by UI event handlers and reset to 0 in updateSelections
        /// when they point past the end of their list, before the rest of Update indexes with them.
        /// </summary>
        [Header("Selections Indices")][ShowOnly] public byte carSelectionIndex = 0;
        [ShowOnly] public byte wheelsSelectionIndex = 0;
        [ShowOnly] public byte paintSelectionIndex = 0;

        public GarageSpawner garageSpawner;
        public GarageSynchronizer garageSync;
        public GarageMerchant garageMerchant;

        public SwipeHandler swipeHandler;

        /// <summary>
        /// Filled in Start by GarageSpawner; its order defines what each carSelectionIndex value
        /// selects.
        /// </summary>
        [HideInInspector] public List<GarageCar> garageCars = new List<GarageCar>();
        /// <summary>
        /// paintSelectionIndex indexes this list, and the selected entry's colour is applied to the
        /// selected car.
        /// </summary>
        List<GaragePaint> paintsObjects = new List<GaragePaint>();

        #region CHECKS
        /// <summary>
        /// Lock flags for the current selection, recomputed on every Update by updateLockChecks.
        /// </summary>
        [Header("Locked items")]
        [ShowOnly]
        public bool isCurrentCarUnlocked = false;
        [ShowOnly]
        public bool isCurrentWheelPackUnlocked = false;
        [ShowOnly]
        public bool isCurrentPaintUnlocked = false;
        #endregion

        #region CAR SPECS FOR UI
        /// <summary>
        /// Copies of the selected car's stats and limits for the UI, refreshed only on the
        /// throttled tick driven by counter.
        /// </summary>
        [Header("Selected car specifications")]
        [ShowOnly] public ushort speed;
        [ShowOnly] public ushort handling;
        [ShowOnly] public ushort braking;

        [ShowOnly] public ushort speedLimitVal;
        [ShowOnly] public ushort handlingLimitVal;
        [ShowOnly] public ushort brakingLimitVal;
        #endregion

        #region UPGRADE PRICES FOR UI
        /// <summary>
        /// Next-upgrade prices from GarageMerchant, refreshed with the stats; upgradeStats charges
        /// exactly these cached values.
        /// </summary>
        [Header("Selected car upgrades prices")]
        [ShowOnly]
        public ushort speedUpgradePrice;
        [ShowOnly]
        public ushort handlingUpgradePrice;
        [ShowOnly]
        public ushort brakingUpgradePrice;
        #endregion

        #region UPGRADE FULLNES CHECKS FOR UI
        /// <summary>
        /// Each flag is true when the displayed stat equals its limit, computed from the copies
        /// above.
        /// </summary>
        [Header("Full upgrades")]
        [ShowOnly]
        public bool isCurrentSpeedUpgradeFull;
        [ShowOnly]
        public bool isCurrentHandlingUpgradeFull;
        [ShowOnly]
        public bool isCurrentBrakingUpgradeFull;
        #endregion

        #region COMPONENTS' PRICES
        /// <summary>
        /// Purchase prices of the selected car, wheel pack and paint, refreshed on the same
        /// throttled tick.
        /// </summary>
        [Header("Selected items prices")]
        [ShowOnly]
        public ushort selectedCarPrice;
        [ShowOnly]
        public ushort selectedWheelPrice;
        [ShowOnly]
        public ushort selectedPaintPrice;
        #endregion

        GameObject carsParent;
        GameObject paintsParent;
        /// <summary>
        /// Frame countdown for UI refreshes; with counterMax 7 the refresh runs on the seventh
        /// Update and every seventh one after.
        /// </summary>
        private int counter;
        private int counterMax = 7;

        #region MAIN METHODS
        public void Awake()
        {
            singleton();
        }
        public void OnEnable()
        {
            subscribe();
        }
        public void OnDisable()
        {
            unsubscribe();
        }
        /// <summary>
        /// Order matters: the modules must exist before the spawner is used, and the parent objects
        /// before cars and paints are created under them. Unity runs Start before the first Update,
        /// so the lists Update indexes are filled by then.
        /// </summary>
        public void Start()
        {
            createGarageModules();
            createParentObjects();
            createCars();
            createRotator();
            createPaints();
            initializeCounter();
        }
        /// <summary>
        /// updateSelections runs first so indices set by event handlers are clamped before the sync
        /// and composition steps use them. updateLockChecks runs before synchronizeGarage, so it
        /// reads unlock state written on the previous frame.
        /// </summary>
        public void Update()
        {
            updateSelections();

            updateLockChecks();

            synchronizeGarage();

            updateCreatedComposition(garageSync, carSelectionIndex, wheelsSelectionIndex, paintSelectionIndex);
        }
        private void createGarageModules()
        {
            garageSpawner = new GarageSpawner();
            garageSync = new GarageSynchronizer();
            garageMerchant = new GarageMerchant();
            swipeHandler = new SwipeHandler();
        }
        private void createParentObjects()
        {
            carsParent = new GameObject("CarsParent");
            // Parenting to this object makes the cars and paints turn with it when the rotator and
            // the swipe handling rotate this transform.
            carsParent.transform.parent = transform;

            paintsParent = new GameObject("PaintsParent");
            paintsParent.transform.parent = transform;
        }
        private void createCars()
        {
            garageCars = garageSpawner.createBodiesObject(carsParent.transform);
        }
        private void createPaints()
        {
            paintsObjects = garageSpawner.createPaintsObjects(paintsParent.transform);
        }
        private void createRotator()
        {
            // GarageRotator spins this game object, and with it both parent objects, continuously.
            gameObject.AddComponent<GarageRotator>();
        }
        private void initializeCounter()
        {
            counter = counterMax;
        }
        private void updateSelections()
        {
            updateCarSelection(ref carSelectionIndex, garageCars);

            updateWheelsSelection(ref wheelsSelectionIndex, garageCars);

            updatePaintSelection(ref paintSelectionIndex, paintsObjects);
            // Runs after the clamps above, so both indices are in range for the list lookups
            // inside.
            updateCarPaint(carSelectionIndex, paintSelectionIndex);

            // Example: counter starts at 7, frames one to six bring it down to 1, and the seventh
            // frame reaches 0, refreshes the UI values and resets it to 7.
            counter--;
            if (counter <= 0)
            {
                counter = counterMax;

                updateSelectionSpecsInterface(carSelectionIndex,
                    ref speed, ref handling, ref braking,
                    ref speedLimitVal, ref handlingLimitVal, ref brakingLimitVal);

                // These compare the stat copies refreshed just above, so they must run after
                // updateSelectionSpecsInterface.
                getSpeedUpgradeFull(ref isCurrentSpeedUpgradeFull);
                getHandlingUpgradeFull(ref isCurrentHandlingUpgradeFull);
                getBrakingUpgradeFull(ref isCurrentBrakingUpgradeFull);

                updatePricing();
            }

            updateSwipeRotation();
        }
        private void updateSwipeRotation()
        {
            // transform is a property and cannot be passed by ref, so it is copied to a local
            // first.
            var owner = transform;

            swipeHandler.updateSwipe();
            swipeHandler.rotateObject(ref owner);
        }
        /// <summary>
        /// Resets an index past the last car to 0, then activates only the car at that index and
        /// deactivates the rest, calling SetActive only when the state would change. Example with 4
        /// cars: index 5 becomes 0 and only car 0 stays active.
        /// </summary>
        private void updateCarSelection(ref byte index, List<GarageCar> cars)
        {
            byte temp;
            byte carsCount = (byte)cars.Count;
            byte carsMaxIndex = (byte)(cars.Count - 1);


            if (index > carsMaxIndex)
                index = 0;

            if (index < 0)
                index = 0;

            for (temp = 0; temp < carsCount; temp++)
            {
                if (temp != index)
                {
                    if (cars[temp].gameObject.activeSelf)
                        cars[temp].gameObject.SetActive(false);
                }
                else
                {
                    if (!cars[temp].gameObject.activeSelf)
                        cars[temp].gameObject.SetActive(true);
                }

            }
        }
        /// <summary>
        /// The wheel range comes from the first car's front-left wheel list and the same index is
        /// applied to every car, so each car needs at least that many wheel variants.
        /// </summary>
        private void updateWheelsSelection(ref byte index, List<GarageCar> cars)
        {
            byte maxWheelsIndex = (byte)(cars[0].wheelsFL.Count - 1);


            if (index > maxWheelsIndex)
                index = 0;

            if (index < 0)
                index = 0;

            foreach (GarageCar gc in cars)
            {
                gc.visibleWheels(index);
            }
        }
        /// <summary>
        /// Same clamp-and-activate pattern as updateCarSelection, so exactly the selected paint
        /// object is active.
        /// </summary>
        private void updatePaintSelection(ref byte index, List<GaragePaint> paints)
        {
            byte temp;
            byte paintsCount = (byte)paints.Count;
            byte paintsMaxIndex = (byte)(paints.Count - 1);


            if (index > paintsMaxIndex)
                index = 0;

            if (index < 0)
                index = 0;

            for (temp = 0; temp < paintsCount; temp++)
            {
                if (temp != index)
                {
                    if (paints[temp].gameObject.activeSelf)
                        paints[temp].gameObject.SetActive(false);
                }
                else
                {
                    if (!paints[temp].gameObject.activeSelf)
                        paints[temp].gameObject.SetActive(true);
                }

            }
        }
        /// <summary>
        /// setPaint is called only when the car's current colour differs from the selected paint's
        /// colour, so an unchanged selection does no work each frame.
        /// </summary>
        private void updateCarPaint(byte carIndex, byte paintIndex)
        {
            if (garageCars[carIndex].getPaint() != paintsObjects[paintIndex].paintColor)
                garageCars[carIndex].setPaint(paintsObjects[paintIndex].paintColor, paintIndex);
        }
        /// <summary>
        /// Handles UiMaster.onCarSwitch, and val must box an int. The int is cast to byte and the
        /// addition wraps, so -1 becomes 255. From index 3 that gives 2, while from 0 it gives 255,
        /// which the next updateCarSelection resets to 0, as it does for +1 past the last car.
        /// </summary>
        private void updateCarSelectionIndex(object val)
        {
            int request = (int)val;

            carSelectionIndex += (byte)request;
        }
        /// <summary>
        /// val must box a byte, because an unboxing cast does not convert from other numeric types.
        /// </summary>
        private void updateWheelsSelectionIndex(object val)
        {
            wheelsSelectionIndex = (byte)val;
        }
        private void updatePaintSelectionIndex(object val)
        {
            paintSelectionIndex = (byte)val;
        }
        /// <summary>
        /// Copies the selected car's stats and limits into the ref targets. It then recomputes each
        /// of the three upgrade prices from that stat's default, current and limit values through
        /// GarageMerchant.
        /// </summary>
        private void updateSelectionSpecsInterface(byte carIndex,
                                                   ref ushort speed,
                                                   ref ushort handling,
                                                   ref ushort braking,
                                                   ref ushort speedLimit,
                                                   ref ushort handlingLimit,
                                                   ref ushort brakingLimit)
        {
            speed = garageCars[carIndex].speed;
            handling = garageCars[carIndex].handling;
            braking = garageCars[carIndex].braking;

            speedLimit = garageCars[carIndex].speedLimitVal;
            handlingLimit = garageCars[carIndex].handlingLimitVal;
            brakingLimit = garageCars[carIndex].brakingLimitVal;

            speedUpgradePrice = garageMerchant.updateUpgradePriceForSelection(
                getSpeedDefaultValue(carIndex),
                getCurrentSpeedValue(carIndex),
                getSpeedMaxValue(carIndex));
            handlingUpgradePrice = garageMerchant.updateUpgradePriceForSelection(
                getHandlingDefaultValue(carIndex),
                getCurrentHandlingValue(carIndex),
                getHandlingMaxValue(carIndex));
            brakingUpgradePrice = garageMerchant.updateUpgradePriceForSelection(
                getBrakingDefaultValue(carIndex),
                getCurrentBrakingValue(carIndex),
                getBrakingMaxValue(carIndex));
        }
        /// <summary>
        /// Only the selected car, that car's selected wheel pack and the selected paint are
        /// synchronized; every other entry keeps the values it last received.
        /// </summary>
        private void synchronizeGarage()
        {
            synchronizeCarSpecs(carSelectionIndex);
            synchronizeWheels(carSelectionIndex, wheelsSelectionIndex);
            synchronizePaints(paintSelectionIndex);
        }
        /// <summary>
        /// Copies every spec field from GarageSynchronizer into the selected GarageCar, including
        /// unlock state, defaults, limits and price; the getters further down read these copies.
        /// </summary>
        private void synchronizeCarSpecs(byte carIndex)
        {
            var carSpecs = garageSync.synchronizeCarSpecs(carIndex);

            garageCars[carIndex].speed = carSpecs.speed;
            garageCars[carIndex].handling = carSpecs.handling;
            garageCars[carIndex].braking = carSpecs.braking;
            garageCars[carIndex].isUnlocked = carSpecs.isUnlocked;

            garageCars[carIndex].speedLimitVal = carSpecs.speedLimitVal;
            garageCars[carIndex].handlingLimitVal = carSpecs.handlingLimitVal;
            garageCars[carIndex].brakingLimitVal = carSpecs.brakingLimitVal;

            garageCars[carIndex].speedDefalutVal = carSpecs.speedDefaultVal;
            garageCars[carIndex].handlingDefaultVal = carSpecs.handlingDefaultVal;
            garageCars[carIndex].brakingDefaultVal = carSpecs.brakingDefaultVal;

            garageCars[carIndex].price = carSpecs.price;
        }
        /// <summary>
        /// Writes the same unlock state and price to the wheel at wheelsIndex in all four corner
        /// lists of the selected car. The lock check and the price lookup later read only the
        /// front-left one.
        /// </summary>
        private void synchronizeWheels(byte carIndex, byte wheelsIndex)
        {
            bool wheelsState = garageSync.synchronizeWheels(wheelsIndex).isUnlocked;
            ushort wheelsPrice = garageSync.synchronizeWheels(wheelsIndex).price;

            garageCars[carIndex].wheelsFL[wheelsIndex].GetComponent<GarageWheel>().isUnlocked = wheelsState;
            garageCars[carIndex].wheelsFL[wheelsIndex].GetComponent<GarageWheel>().price = wheelsPrice;

            garageCars[carIndex].wheelsFR[wheelsIndex].GetComponent<GarageWheel>().isUnlocked = wheelsState;
            garageCars[carIndex].wheelsFR[wheelsIndex].GetComponent<GarageWheel>().price = wheelsPrice;

            garageCars[carIndex].wheelsRL[wheelsIndex].GetComponent<GarageWheel>().isUnlocked = wheelsState;
            garageCars[carIndex].wheelsRL[wheelsIndex].GetComponent<GarageWheel>().price = wheelsPrice;

            garageCars[carIndex].wheelsRR[wheelsIndex].GetComponent<GarageWheel>().isUnlocked = wheelsState;
            garageCars[carIndex].wheelsRR[wheelsIndex].GetComponent<GarageWheel>().price = wheelsPrice;
        }
        /// <summary>
        /// Copies unlock state and price for the selected paint only.
        /// </summary>
        private void synchronizePaints(byte paintIndex)
        {
            bool paintState = garageSync.synchronizePaints(paintIndex).isUnlocked;
            ushort paintPrice = garageSync.synchronizePaints(paintIndex).price;
            paintsObjects[paintIndex].isUnlocked = paintState;
            paintsObjects[paintIndex].price = paintPrice;
        }
        private void updateLockChecks()
        {
            isCurrentCarUnlocked = getCurrentCarLockState(carSelectionIndex);

            isCurrentWheelPackUnlocked = getCurrentWheelPackLockState(carSelectionIndex, wheelsSelectionIndex);

            isCurrentPaintUnlocked = getCurrentPaintLockState(paintSelectionIndex);
        }
        private bool getCurrentCarLockState(byte carIndex)
        {
            return garageCars[carIndex].isUnlocked;
        }
        private bool getCurrentWheelPackLockState(byte carIndex, byte wheelsIndex)
        {
            return garageCars[carIndex].wheelsFL[wheelsIndex].GetComponent<GarageWheel>().isUnlocked;
        }
        private bool getCurrentPaintLockState(byte paintIndex)
        {
            return paintsObjects[paintIndex].isUnlocked;
        }
        /// <summary>
        /// Runs when the paint, wheels or upgrades panel is enabled, and val is ignored. A locked
        /// paint or wheel selection falls back to index 0, while the car index is left unchanged.
        /// </summary>
        private void resetSelections(object val)
        {
            byte carIndex = carSelectionIndex;
            byte wheelsIndex = wheelsSelectionIndex;
            byte paintIndex = paintSelectionIndex;

            bool checkState;

            checkState = paintsObjects[paintIndex].isUnlocked;
            if (!checkState)
                paintSelectionIndex = 0;

            checkState = garageCars[carIndex].wheelsFL[wheelsIndex].GetComponent<GarageWheel>().isUnlocked;
            if (!checkState)
                wheelsSelectionIndex = 0;
        }
        /// <summary>
        /// Packs the selected car's current fields into a new CarSpecifications;
        /// updateCreatedComposition builds one for each stat it reads.
        /// </summary>
        private DataControl.CarsData.Components.CarSpecifications getCurrentCarSpecs(byte carIndex)
        {
            DataControl.CarsData.Components.CarSpecifications temp =
                new DataControl.CarsData.Components.CarSpecifications(
                    garageCars[carIndex].speedDefalutVal,
                    garageCars[carIndex].speedLimitVal,
                    garageCars[carIndex].speed,
                    garageCars[carIndex].handlingDefaultVal,
                    garageCars[carIndex].handlingLimitVal,
                    garageCars[carIndex].handling,
                    garageCars[carIndex].brakingDefaultVal,
                    garageCars[carIndex].brakingLimitVal,
                    garageCars[carIndex].braking,
                    garageCars[carIndex].isUnlocked,
                    garageCars[carIndex].price);

            return temp;
        }
        /// <summary>
        /// Sends the selected body, the selected front-left wheel object, the selected paint object
        /// and the current stats to GarageSynchronizer every frame. The garageSync parameter
        /// shadows the field of the same name; Update passes the field.
        /// </summary>
        private void updateCreatedComposition(GarageSynchronizer garageSync, byte carIndex, byte wheelsIndex, byte paintIndex)
        {
            GameObject body = garageCars[carIndex].gameObject;
            GameObject wheel = garageCars[carIndex].wheelsFL[wheelsIndex].gameObject;
            GameObject paint = paintsObjects[paintIndex].gameObject;

            ushort speed = getCurrentCarSpecs(carIndex).speed;
            ushort handling = getCurrentCarSpecs(carIndex).handling;
            ushort braking = getCurrentCarSpecs(carIndex).braking;

            garageSync.updateVehicleCreatorBodyResource(body);
            garageSync.updateVehicleCreatorWheelResource(wheel);
            garageSync.updateVehicleCreatorPaintResource(paint);
            garageSync.updateVehicleCreatorSpecsResources(speed, handling, braking);
        }
        #endregion
        /// <summary>
        /// The wheel price is read from the front-left wheel of the selected car, matching the lock
        /// check.
        /// </summary>
        private void updatePricing()
        {
            updateSelectedCarPrice(carSelectionIndex, ref selectedCarPrice);
            updateSelectedWheelPrice(carSelectionIndex, wheelsSelectionIndex, ref selectedWheelPrice);
            updateSelectedPaintPrice(paintSelectionIndex, ref selectedPaintPrice);
        }
        private void updateSelectedCarPrice(byte carIndex, ref ushort price)
        {
            price = garageCars[carIndex].price;
        }
        private void updateSelectedWheelPrice(byte carIndex, byte wheelIndex, ref ushort price)
        {
            price = garageCars[carIndex].wheelsFL[wheelIndex].GetComponent<GarageWheel>().price;
        }
        private void updateSelectedPaintPrice(byte paintIndex, ref ushort price)
        {
            price = paintsObjects[paintIndex]
                .GetComponent<GaragePaint>().price;
        }


        #region UPGRADE METHODS
        /// <summary>
        /// Handles UpgradeButton.onUpgradeSelect, and value must box an UPGRADE_TYPE.
        /// </summary>
        private void receiveUpgradeRequest(object value)
        {
            UpgradeButton.UPGRADE_TYPE upgradeTypeRequest = (UpgradeButton.UPGRADE_TYPE)value;

            upgradeStats(upgradeTypeRequest);
        }
        /// <summary>
        /// Each branch checks that the stat is below its limit, then charges the price cached at
        /// the last UI refresh. On success it plays a sound and writes the raised stat through
        /// GarageSynchronizer; the GarageCar field itself is not changed here. If cash is short it
        /// raises the add-cash event with the price, and at the limit it only logs a warning.
        /// </summary>
        private void upgradeStats(UpgradeButton.UPGRADE_TYPE requestUpgradeType)
        {
            // Read on each request; GarageMerchant instead reads its own copy once, at
            // construction.
            ushort upgradePercentage = GamePrefsContainer.instance.upgradePercentage;

            switch (requestUpgradeType)
            {
                case UpgradeButton.UPGRADE_TYPE.SPEED:
                    ushort maxValSpeed = getSpeedMaxValue(carSelectionIndex);
                    ushort currentValSpeed = getCurrentSpeedValue(carSelectionIndex);
                    ushort upgradePriceSpeed = speedUpgradePrice;

                    if (maxValSpeed != currentValSpeed)
                    {
                        if (garageMerchant.upgradeTransaction(upgradePriceSpeed))
                        {
                            Audio.Components.AudioObject.instance.playUpgradeSound();

                            ushort newValSpeed = getNewStatsValue(currentValSpeed, upgradePercentage, maxValSpeed);
                            setUpgradedSpeedValue(carSelectionIndex, newValSpeed);
                        }
                        else
                        {
                            garageMerchant.triggerAddCashPopUp(upgradePriceSpeed);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("Speed upgrade has reached its limitations.");
                    }
                    break;
                case UpgradeButton.UPGRADE_TYPE.HANDLING:
                    var maxValHandling = getHandlingMaxValue(carSelectionIndex);
                    var currentValHandling = getCurrentHandlingValue(carSelectionIndex);
                    var upgradePriceHandling = handlingUpgradePrice;

                    if (maxValHandling != currentValHandling)
                    {
                        if (garageMerchant.upgradeTransaction(upgradePriceHandling))
                        {
                            Audio.Components.AudioObject.instance.playUpgradeSound();

                            var newValHandling = getNewStatsValue(currentValHandling, upgradePercentage, maxValHandling);
                            setUpgradedHandlingValue(carSelectionIndex, newValHandling);
                        }
                        else
                        {
                            garageMerchant.triggerAddCashPopUp(upgradePriceHandling);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("Handling upgrade has reached its limitations.");
                    }
                    break;
                case UpgradeButton.UPGRADE_TYPE.BRAKING:
                    var maxValBraking = getBrakingMaxValue(carSelectionIndex);
                    var currentValBraking = getCurrentBrakingValue(carSelectionIndex);
                    var upgradePriceBraking = brakingUpgradePrice;

                    if (maxValBraking != currentValBraking)
                    {
                        if (garageMerchant.upgradeTransaction(upgradePriceBraking))
                        {
                            Audio.Components.AudioObject.instance.playUpgradeSound();

                            var newValBraking = getNewStatsValue(currentValBraking, upgradePercentage, maxValBraking);
                            setUpgradedBrakingValue(carSelectionIndex, newValBraking);
                        }
                        else
                        {
                            garageMerchant.triggerAddCashPopUp(upgradePriceBraking);
                        }
                    }
                    else
                    {
                        Debug.LogWarning("Braking upgrade has reached its limitations.");
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// hundred * percentage / 100 equals percentage, so each upgrade adds percentage points and
        /// the result is then clamped to maxValue. Example: current 40, percentage 10 and max 45
        /// give 50, which is clamped to 45.
        /// </summary>
        private ushort getNewStatsValue(ushort currentVal, ushort percentage, ushort maxValue)
        {
            var hundred = 100f;
            var temp = hundred * percentage / 100f;

            currentVal += (ushort)Mathf.RoundToInt(temp);
            currentVal = (ushort)Mathf.Clamp(currentVal, 0, maxValue);

            return currentVal;
        }
        private ushort getSpeedMaxValue(byte carsIndex)
        {
            return garageCars[carsIndex].speedLimitVal;
        }
        private ushort getSpeedDefaultValue(byte carsIndex)
        {
            return garageCars[carsIndex].speedDefalutVal;
        }
        private ushort getCurrentSpeedValue(byte carsIndex)
        {
            return garageCars[carsIndex].speed;
        }
        private void setUpgradedSpeedValue(byte carsIndex, ushort value)
        {
            garageSync.writeSpeedToCarsSpecsSlot(carsIndex, value);
        }

        private ushort getHandlingMaxValue(byte carsIndex)
        {
          return garageCars[carsIndex].handlingLimitVal;
        }
        private ushort getHandlingDefaultValue(byte carsIndex)
        {
            return garageCars[carsIndex].handlingDefaultVal;
        }
        private ushort getCurrentHandlingValue(byte carsIndex)
        {
            return garageCars[carsIndex].handling;
        }
        private void setUpgradedHandlingValue(byte carsIndex, ushort value)
        {
            garageSync.writeHandlingToCarsSpecsSlot(carsIndex, value);
        }

        private ushort getBrakingMaxValue(byte carsIndex)
        {
            return garageCars[carsIndex].brakingLimitVal;
        }
        private ushort getBrakingDefaultValue(byte carsIndex)
        {
            return garageCars[carsIndex].brakingDefaultVal;
        }
        private ushort getCurrentBrakingValue(byte carsIndex)
        {
            return garageCars[carsIndex].braking;
        }
        private void setUpgradedBrakingValue(byte carsIndex, ushort value)
        {
            garageSync.writeBrakingToCarsSpecsSlot(carsIndex, value);
        }

        /// <summary>
        /// Compares the UI copies refreshed on the same throttled tick, not the live GarageCar
        /// fields.
        /// </summary>
        private void getSpeedUpgradeFull(ref bool speedUpgradeFull)
        {
            if (speed == speedLimitVal)
                speedUpgradeFull = true;
            else
                speedUpgradeFull = false;
        }
        private void getHandlingUpgradeFull(ref bool handlingUpgradeFull)
        {
            if (handling == handlingLimitVal)
                handlingUpgradeFull = true;
            else
                handlingUpgradeFull = false;
        }
        private void getBrakingUpgradeFull(ref bool brakingUpgradeFull)
        {
            if (braking == brakingLimitVal)
                brakingUpgradeFull = true;
            else
                brakingUpgradeFull = false;
        }
        #endregion

        /// <summary>
        /// Called from OnEnable. unsubscribe, called from OnDisable, removes the same handlers, so
        /// a disabled garage stops reacting to UI events.
        /// </summary>
        public void subscribe()
        {
            UiMaster.onCarSwitch += updateCarSelectionIndex;

            PaintButton.onPaintSelect += updatePaintSelectionIndex;
            WheelButton.onWheelSelect += updateWheelsSelectionIndex;

            UpgradeButton.onUpgradeSelect += receiveUpgradeRequest;

            PaintPanel.onEnable += resetSelections;
            WheelsPanel.onEnable += resetSelections;
            UpgradesPanel.onEnable += resetSelections;
        }
        public void unsubscribe()
        {
            UiMaster.onCarSwitch -= updateCarSelectionIndex;

            PaintButton.onPaintSelect -= updatePaintSelectionIndex;
            WheelButton.onWheelSelect -= updateWheelsSelectionIndex;

            UpgradeButton.onUpgradeSelect -= receiveUpgradeRequest;

            PaintPanel.onEnable -= resetSelections;
            WheelsPanel.onEnable -= resetSelections;
            UpgradesPanel.onEnable -= resetSelections;
            // Also detaches GarageMerchant from the buy events it subscribed to in its
            // constructor.
            garageMerchant.unsubscribe();
        }

        /// <summary>
        /// The first instance claims the static slot. Any later one destroys its own game object at
        /// once and returns without touching instance.
        /// </summary>
        public void singleton()
        {
            if (instance != null)
            {
                DestroyImmediate(this.gameObject);
                return;
            }

            instance = this;
        }

		/// <summary>
		/// Shows an interstitial ad through the static GoogleMobileAdsDemoScript instance.
		/// </summary>
		public void playButtonAd()
		{
			GoogleMobileAdsDemoScript.instance.ShowInterstitial ();
		}
    }
}
