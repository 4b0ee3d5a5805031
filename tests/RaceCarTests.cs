using System.Linq;
using System.Text.RegularExpressions;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.SettingsData;
using Assets.Source.DataControl.Traffic;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.Game.Race;
using Assets.Source.UI.Master;
using Assets.Source.Vehicles.Components;
using Assets.Source.Vehicles.PlayerVehicle;
using Assets.Source.Vehicles.TrafficCars;
using TrafficRacer.Example;
using UnityEngine;
using Xunit;

namespace TrafficRacer.Tests
{
    public class RaceCarTests
    {
        // The race with the garage's choice and the traffic held back; returns the player's car.
        private static Vehicle race(Game game, string body = "CarA", string wheels = "WheelsA", string paint = "PaintOrange", bool tilt = false)
        {
            CarsResourcesContainer.instance.vehicleCreator.bodyResourceName = body;
            CarsResourcesContainer.instance.vehicleCreator.wheelResourceName = wheels;
            CarsResourcesContainer.instance.vehicleCreator.paintResourceName = paint;
            SettingsDataContainer.instance.inputType = tilt ? SettingsDataContainer.INPUT_TYPE.TILT : SettingsDataContainer.INPUT_TYPE.BUTTONS;
            GameDataContainer.instance.startSpawnSpeed = 1000f;
            game.enter("race");
            return (Vehicle)RaceMaster.instance.playerCarReference;
        }

        private static int shown(string output, string name)
        {
            return int.Parse(Regex.Matches(output, name + ": (\\d+)").Last().Groups[1].Value);
        }

        private static void frames(int n, System.Action check = null)
        {
            for (int i = 0; i < n; i++)
            {
                Engine.frame(Host.FRAME_TIME);
                check?.Invoke();
            }
        }

        [Fact]
        public void garageChoiceBecomesTheCar()
        {
            using (Game game = new Game())
            {
                CarsResourcesContainer cars = CarsResourcesContainer.instance;
                cars.carsDataSlots[1].carSpecs.speed = 60;
                new GameObject("Mark").transform.SetParent(cars.carsDataSlots[1].carObject.garageCarPrefab.transform);
                new GameObject("Mark").transform.SetParent(cars.wheelsDataSlots[2].wheelObject.garageWheelPrefab.transform);
                Vehicle car = race(game, "CarB", "WheelsC", "PaintBlue");

                Assert.NotNull(car.transform.Find("Mark"));
                foreach (string at in new[] { "FL", "FR", "RL", "RR" })
                {
                    Transform wheel = car.transform.Find("Anchor" + at).Find("Wheel" + at);
                    Assert.NotNull(wheel.GetComponent<WheelObject>());
                    Assert.NotNull(wheel.Find("Mark"));
                }
                Assert.Contains("[mesh] Body " + Color.blue, game.run("show"));
                Assert.Same(car, Object.FindObjectOfType<TrafficMaster>().playerCarReference);
                Assert.Same(car, Object.FindObjectOfType<UiRaceMaster>().playerCar);

                Assert.Equal(150, shown(game.run("press GasButton", "wait 13", "show"), "Speed"));
            }
        }

        [Fact]
        public void buttonsDriveTheCar()
        {
            using (Game game = new Game())
            {
                Vehicle car = race(game);
                string first = game.run("press GasButton", "wait 2", "show");
                string then = game.run("wait 3", "show");
                Assert.InRange(shown(first, "Speed"), 1, shown(then, "Speed") - 1);
                Assert.Equal(1, shown(first, "Gear"));
                Assert.Equal(2, shown(then, "Gear"));
                string braked = game.run("release GasButton", "press BrakeButton", "wait 1", "show");
                Assert.InRange(shown(braked, "Speed"), 0, shown(then, "Speed") - 1);

                game.run("press SteerRightButton", "wait 1");
                Assert.InRange(car.transform.position.x, 0.1f, 8f);
                game.run("wait 4");
                Assert.Equal(9f, car.transform.position.x, 3);
            }
        }

        [Fact]
        public void tiltSteersTheCar()
        {
            using (Game game = new Game())
            {
                Vehicle car = race(game, tilt: true);
                Assert.Contains("no active object: SteerRightButton", game.run("press SteerRightButton"));
                game.run("press GasButton", "tilt 0.5", "wait 1");
                Assert.InRange(car.transform.position.x, 0.1f, 8f);
                Assert.True(car.RawDrivingSpeed > 0f);
                game.run("tilt -1", "wait 8");
                Assert.Equal(-9f, car.transform.position.x, 3);
            }
        }

        [Fact]
        public void carStaysWhileTheWorldMoves()
        {
            using (Game game = new Game())
            {
                Vehicle car = race(game);
                game.run("press GasButton", "press SteerRightButton");
                frames(60, () =>
                {
                    Assert.Equal(10f, car.transform.position.z);
                    Assert.Equal(car.RawDrivingSpeed, GameDataContainer.instance.tilesMoveSpeed);
                });
                Assert.True(car.RawDrivingSpeed > 5f);
            }
        }

        [Fact]
        public void trafficSeesTheCarAndTheCrashStopsIt()
        {
            using (Game game = new Game())
            {
                Vehicle car = race(game);
                Assert.NotNull(car.GetComponent<Rigidbody>());
                car.carAudio.hitSoundClip = Kit.clip("Hit");
                car.carAudio.crashSoundClip = Kit.clip("Crash");
                TrafficCar prefab = TrafficResourcesContainer.instance.trafficCars[0];

                TrafficCar behind = Object.Instantiate(prefab, new Vector3(0f, 0f, -5f), Quaternion.identity);
                frames(4);
                Assert.True(behind.carBrakeLights.activeSelf);
                Object.Destroy(behind.gameObject);

                TrafficCar slow = Object.Instantiate(prefab, car.transform.position, Quaternion.identity);
                slow.drivingSpeed = 0f;
                slow.isDrivingSpeedRandom = false;
                Assert.Equal("[sound] Hit 0.50\n", game.run("wait 0.2"));
                Object.Destroy(slow.gameObject);

                game.run("press GasButton", "wait 1");
                Object.Instantiate(prefab, car.transform.position, Quaternion.identity);
                Assert.Contains("[sound] Crash", game.run("wait 0.2"));
                game.run("wait 1");
                Assert.Equal(0f, car.RawDrivingSpeed);
                Assert.Equal(0f, GameDataContainer.instance.tilesMoveSpeed);
            }
        }

        [Fact]
        public void speedRules()
        {
            using (Game game = new Game())
            {
                CarsResourcesContainer.instance.carsDataSlots[0].carSpecs.speed = 100;
                Vehicle car = race(game);
                car.carAudio.gearShiftSoundClip = Kit.clip("Gear");
                float idle = car.carAudio.engineSource.pitch;
                game.run("press GasButton");
                frames(660, () =>
                {
                    int speed = car.carDashboard.actualRealSpeed;
                    Assert.Equal(Mathf.RoundToInt(car.RawDrivingSpeed * 2.5f), speed);
                    Assert.Equal(Mathf.Min(1 + speed / 40, 6), car.CurrentRealGear);
                });
                Assert.Equal(250, car.carDashboard.actualRealSpeed);
                Assert.Equal(6, car.CurrentRealGear);
                Assert.True(car.carAudio.engineSource.pitch > idle);

                string shifts = game.run("release GasButton", "press BrakeButton", "wait 13");
                Assert.Equal(5, Regex.Matches(shifts, "\\[sound\\] Gear").Count);
                Assert.Equal(0f, car.RawDrivingSpeed);
                Assert.Equal(1, car.CurrentRealGear);
                Assert.Equal(0f, GameDataContainer.instance.tilesMoveSpeed);
            }
        }

        [Fact]
        public void wallBoundsTheSteering()
        {
            using (Game game = new Game())
            {
                CarsResourcesContainer.instance.carsDataSlots[0].carSpecs.handling = 250;
                Vehicle car = race(game);
                game.run("press SteerRightButton");
                frames(60, () => Assert.InRange(car.transform.position.x, 0f, 9f));
                Assert.Equal(9f, car.transform.position.x, 3);
                game.run("release SteerRightButton", "press SteerLeftButton");
                frames(90, () => Assert.InRange(car.transform.position.x, -9f, 9f));
                Assert.Equal(-9f, car.transform.position.x, 3);
            }
        }
    }
}
