/*
 * Builds the long-lived objects: the data and preference containers, the ad service, the audio
 * object with blank named clips, and four containers that hold templates. Each of those four gets
 * its own inactive Prefabs holder from Kit.prefabs, and the settings, UI, car and traffic
 * templates are built under it, so they stay dormant until something copies or reads them. The
 * car, wheel and paint catalogues are arrays of slots, each pairing a template with its
 * specifications.
 */
using System.Collections.Generic;
using Assets.Source.Audio.Components;
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.GamePreferences;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.SettingsData;
using Assets.Source.DataControl.Traffic;
using Assets.Source.DataControl.UI;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.GarageSystem.Components;
using Assets.Source.InputControl.Base;
using Assets.Source.InputControl.Components;
using Assets.Source.InputSystem.Components;
using Assets.Source.UI;
using Assets.Source.UI.Components;
using Assets.Source.Vehicles.Components;
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;
using UnityEngine.UI;

namespace TrafficRacer.Example
{
    public static partial class Scenes
    {
        // The containers, the sound and the ad service, built in loadingMenu and kept alive.
        private static void keptAlive()
        {
            Kit.add<GameDataContainer>("GameDataContainer");
            Kit.add<GamePrefsContainer>("GamePrefsContainer");
            Kit.add<ProfileDataContainer>("ProfileDataContainer");
            Kit.add<GoogleMobileAdsDemoScript>("GoogleMobileAds");

            // Each sound is a blank clip carrying only a name.
            AudioObject audio = Kit.add<AudioObject>("AudioObject");
            audio.clickSound = Kit.clip("Click");
            audio.upgradeSound = Kit.clip("Upgrade");
            audio.purchaseSound = Kit.clip("Purchase");
            audio.music = Kit.clip("Music");

            SettingsDataContainer settings = Kit.add<SettingsDataContainer>("SettingsDataContainer");
            // The prefabs variable is reused: each container gets a fresh inactive holder of its
            // own.
            Transform prefabs = Kit.prefabs(settings.transform);
            // The two layouts differ only in the steer buttons: the accelerometer layout gets gas,
            // brake and horn, the buttons layout adds steer left and right.
            settings.accelerometerControls = controls<AccelerometerControls>("AccelerometerControls", prefabs, false);
            settings.buttonsControls = controls<ButtonsControls>("ButtonsControls", prefabs, true);

            UiDataContainer ui = Kit.add<UiDataContainer>("UiDataContainer");
            prefabs = Kit.prefabs(ui.transform);
            ui.popUpAddCashPanel = popUpAddCash(prefabs);
            ui.paintSlotButton = paintSlotButton(prefabs);
            ui.wheelSlotButton = wheelSlotButton(prefabs);
            ui.upgradeButton = upgradeButton(prefabs);
            // The upgrade sprites are blank and named after their stat.
            ui.speedUpgradeSprite = Kit.sprite("SpeedUpgrade");
            ui.handlingUpgradeSprite = Kit.sprite("HandlingUpgrade");
            ui.brakingUpgradeSprite = Kit.sprite("BrakingUpgrade");

            CarsResourcesContainer cars = Kit.add<CarsResourcesContainer>("CarsResourcesContainer");
            prefabs = Kit.prefabs(cars.transform);
            // Each entry pairs a garage car template with its specifications; only CarA is given
            // true and 0 as its last two arguments, CarB and CarC false with 800 and 2000.
            cars.carsDataSlots = new CarDataSlot[]
            {
                carSlot("CarA", prefabs, new CarSpecifications(40, 70, 40, 30, 60, 30, 30, 60, 30, true, 0)),
                carSlot("CarB", prefabs, new CarSpecifications(50, 80, 50, 40, 70, 40, 40, 70, 40, false, 800)),
                carSlot("CarC", prefabs, new CarSpecifications(60, 100, 60, 50, 90, 50, 50, 90, 50, false, 2000)),
            };
            // Same pattern as the cars: WheelsA alone has true and 0, the others false with 300
            // and 600.
            cars.wheelsDataSlots = new WheelDataSlot[]
            {
                wheelSlot("WheelsA", prefabs, new WheelSpecifications(true, 0)),
                wheelSlot("WheelsB", prefabs, new WheelSpecifications(false, 300)),
                wheelSlot("WheelsC", prefabs, new WheelSpecifications(false, 600)),
            };
            // PaintOrange takes its colour from the four default channel constants; blue and green
            // use the library colours.
            cars.paintDataSlots = new PaintDataSlot[]
            {
                paintSlot("PaintOrange", prefabs, new Color(Constants.DEFAULT_COLOR_RED_VAL, Constants.DEFAULT_COLOR_GREEN_VAL, Constants.DEFAULT_COLOR_BLUE_VAL, Constants.DEFAULT_COLOR_ALPHA_VAL), new PaintSpecifications(true, 0)),
                paintSlot("PaintBlue", prefabs, Color.blue, new PaintSpecifications(false, 200)),
                paintSlot("PaintGreen", prefabs, Color.green, new PaintSpecifications(false, 400)),
            };

            TrafficResourcesContainer traffic = Kit.add<TrafficResourcesContainer>("TrafficResourcesContainer");
            prefabs = Kit.prefabs(traffic.transform);
            // The three traffic cars differ only in name and driving speed: 60, 50 and 40.
            traffic.trafficCars = new List<TrafficCar>
            {
                trafficCar("Sedan", prefabs, 60f),
                trafficCar("Van", prefabs, 50f),
                trafficCar("Truck", prefabs, 40f),
            };
        }

        /// <summary>
        /// Builds a layout as a RectTransform panel; when withSteering is false the steer button
        /// fields are left unassigned, while gas, brake and horn are always set.
        /// </summary>
        private static T controls<T>(string name, Transform prefabs, bool withSteering) where T : BaseControlsContainer
        {
            T controls = Kit.panel(name, prefabs).AddComponent<T>();
            if (withSteering)
            {
                controls.steerLeftButton = uiButton("SteerLeftButton", controls.transform);
                controls.steerRightButton = uiButton("SteerRightButton", controls.transform);
            }
            controls.gasButton = uiButton("GasButton", controls.transform);
            controls.brakeButton = uiButton("BrakeButton", controls.transform);
            controls.hornButton = uiButton("HornButton", controls.transform);
            return controls;
        }

        private static UIButton uiButton(string name, Transform parent)
        {
            // An image with a UIButton on it and no Button, so Kit.button's click sound is not
            // attached.
            return Kit.image(name, parent).gameObject.AddComponent<UIButton>();
        }

        private static GameObject popUpAddCash(Transform prefabs)
        {
            // The pop-up is an image; confirm and cancel are Kit buttons inside it whose
            // components both point back at the pop-up object, but only confirm is stored on the
            // pop-up.
            PopUpAddCash popUp = Kit.image("PopUpAddCash", prefabs).gameObject.AddComponent<PopUpAddCash>();
            popUp.popUpMessageText = Kit.text("PopUpMessage", popUp.transform);

            Button confirm = Kit.button("ConfirmButton", popUp.transform);
            confirm.gameObject.AddComponent<ConfirmButton>().popUpPanel = popUp.gameObject;
            popUp.confirmButton = confirm;

            Button cancel = Kit.button("CancelButton", popUp.transform);
            cancel.gameObject.AddComponent<CancelButton>().popUpPanel = popUp.gameObject;
            return popUp.gameObject;
        }

        private static GameObject paintSlotButton(Transform prefabs)
        {
            GameObject button = slotButton("PaintSlotButton", prefabs);
            PaintButton paint = button.AddComponent<PaintButton>();
            // The button's own Image doubles as the paint swatch, with a lock image child using
            // the Lock sprite.
            paint.paintImage = button.GetComponent<Image>();
            paint.lockImage = Kit.image("LockImage", button.transform).gameObject;
            paint.lockImage.GetComponent<Image>().sprite = Kit.sprite("Lock");
            return button;
        }

        private static GameObject wheelSlotButton(Transform prefabs)
        {
            GameObject button = slotButton("WheelSlotButton", prefabs);
            WheelButton wheel = button.AddComponent<WheelButton>();
            wheel.mainImage = button.GetComponent<Image>();
            // The overlay is a separate child image beside the main image; the lock image uses the
            // same Lock sprite as the paint slot.
            wheel.overlayImage = Kit.image("OverlayImage", button.transform);
            wheel.lockImage = Kit.image("LockImage", button.transform).gameObject;
            wheel.lockImage.GetComponent<Image>().sprite = Kit.sprite("Lock");
            return button;
        }

        private static GameObject upgradeButton(Transform prefabs)
        {
            GameObject button = slotButton("UpgradeButton", prefabs);
            UpgradeButton upgrade = button.AddComponent<UpgradeButton>();
            upgrade.mainImage = button.GetComponent<Image>();
            upgrade.overlayImage = Kit.image("OverlayImage", button.transform);
            upgrade.upgradeFullImage = Kit.image("UpgradeFullImage", button.transform);
            upgrade.upgradeFullImage.sprite = Kit.sprite("UpgradeFull");
            // The upgrade-full image starts hidden.
            upgrade.upgradeFullImage.gameObject.SetActive(false);
            upgrade.upgradePrice = Kit.text("UpgradePrice", button.transform);
            return button;
        }

        private static GameObject slotButton(string name, Transform prefabs)
        {
            // Unlike Kit.button, the Button here gets no click-sound listener; it is a bare panel
            // with an Image and a Button.
            GameObject button = Kit.panel(name, prefabs);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            return button;
        }

        private static CarDataSlot carSlot(string name, Transform prefabs, CarSpecifications specs)
        {
            GarageCar car = Kit.add<GarageCar>(name, prefabs);
            // The body mesh sits under a Parts child, and its material is named BodyPaint.
            car.partsParentTransform = Kit.obj("Parts", car.transform).transform;
            car.bodyMeshObject = Kit.add<MeshRenderer>(name + "Body", car.partsParentTransform);
            car.bodyMeshObject.material.name = "BodyPaint";
            car.wheelsAnchors = new WheelsAnchors();
            // Anchors mark the four wheel corners at x ±0.8, y 0.35, z ±1.3: front is +1.3 and
            // left is -0.8, e.g. AnchorFL at (-0.8, 0.35, 1.3).
            car.wheelsAnchors.anchorFL = Kit.obj("AnchorFL", car.transform, new Vector3(-0.8f, 0.35f, 1.3f)).transform;
            car.wheelsAnchors.anchorFR = Kit.obj("AnchorFR", car.transform, new Vector3(0.8f, 0.35f, 1.3f)).transform;
            car.wheelsAnchors.anchorRL = Kit.obj("AnchorRL", car.transform, new Vector3(-0.8f, 0.35f, -1.3f)).transform;
            car.wheelsAnchors.anchorRR = Kit.obj("AnchorRR", car.transform, new Vector3(0.8f, 0.35f, -1.3f)).transform;

            CarDataSlot slot = new CarDataSlot();
            slot.carObject.garageCarPrefab = car;
            slot.carSpecs = specs;
            return slot;
        }

        private static WheelDataSlot wheelSlot(string name, Transform prefabs, WheelSpecifications specs)
        {
            WheelDataSlot slot = new WheelDataSlot();
            // The wheel template carries a mesh child of the same name and an icon sprite named
            // with an Icon suffix, e.g. WheelsAIcon.
            slot.wheelObject.garageWheelPrefab = Kit.add<GarageWheel>(name, prefabs);
            Kit.add<MeshRenderer>(name, slot.wheelObject.garageWheelPrefab.transform);
            slot.wheelObject.wheelIconSprite = Kit.sprite(name + "Icon");
            slot.wheelSpecs = specs;
            return slot;
        }

        private static PaintDataSlot paintSlot(string name, Transform prefabs, Color color, PaintSpecifications specs)
        {
            PaintDataSlot slot = new PaintDataSlot();
            // A paint slot keeps the colour beside an empty GaragePaint template.
            slot.paintObject.garagePaintPrefab = Kit.add<GaragePaint>(name, prefabs);
            slot.paintObject.garagePaintColor = color;
            slot.paintSpecs = specs;
            return slot;
        }

        // A traffic car: its body, trigger box and rigidbody on the traffic layer, lights, the
        // overtake module beside it with a kinematic rigidbody of its own (not part of the car's body), wheels.
        private static TrafficCar trafficCar(string name, Transform prefabs, float drivingSpeed)
        {
            GameObject car = Kit.obj(name, prefabs);
            // Layer and tag are set on the root, which also holds the solid box and the rigidbody.
            car.layer = Constants.LAYER_TRAFFIC_NUM;
            car.tag = Constants.TAG_TRAFFIC_CAR;
            car.AddComponent<MeshRenderer>();
            // The box is centred 0.75 up with height 1.5, so it spans y 0 to 1.5 and z -2.2 to 2.2
            // around the car's origin.
            Kit.box(car, new Vector3(0f, 0.75f, 0f), new Vector3(2f, 1.5f, 4.4f));
            car.AddComponent<Rigidbody>();

            TrafficCar traffic = car.AddComponent<TrafficCar>();
            traffic.drivingSpeed = drivingSpeed;
            traffic.isDrivingSpeedRandom = true;
            traffic.meshesRootObject = Kit.obj("Meshes", car.transform);
            traffic.carBrakeLights = Kit.add<MeshRenderer>("BrakeLights", car.transform).gameObject;
            traffic.carLeftTurnLight = Kit.add<MeshRenderer>("LeftTurnLight", car.transform).gameObject;
            traffic.carRightTurnLight = Kit.add<MeshRenderer>("RightTurnLight", car.transform).gameObject;

            traffic.overtakeModule = Kit.obj("OvertakeModule", car.transform);
            // The overtake box is a trigger 9 wide, reaching x -4.5 to 4.5 around the car, with
            // the same height and length as the body box.
            Kit.box(traffic.overtakeModule, new Vector3(0f, 0.75f, 0f), new Vector3(9f, 1.5f, 4.4f), true);
            traffic.overtakeModule.AddComponent<Rigidbody>().isKinematic = true;
            traffic.overtakeModule.AddComponent<OvertakeModule>();

            // Four wheels go under Meshes at x ±0.8, z ±1.4, a little further out lengthwise than
            // the garage anchors at ±1.3.
            foreach (Vector3 position in new Vector3[] { new Vector3(-0.8f, 0.35f, 1.4f), new Vector3(0.8f, 0.35f, 1.4f), new Vector3(-0.8f, 0.35f, -1.4f), new Vector3(0.8f, 0.35f, -1.4f) })
            {
                traffic.wheels.Add(Kit.add<WheelObject>("Wheel", traffic.meshesRootObject.transform, position));
            }
            return traffic;
        }
    }
}
