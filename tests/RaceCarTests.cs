/*
 * Drives the race scene through Game.race, which goes through the menu and garage as a player
 * would. The tests check how the garage choice, the driving buttons, tilt, collisions, speed,
 * gears and the side walls act on the player's Vehicle. The car keeps its z while the road tiles
 * move at its speed, so motion is read from RawDrivingSpeed, the dashboard's shown speed and the
 * car's x. Tests that need sounds give the car's audio named clips through Kit.clip, so the dump
 * prints them. The shown helper parses the last "name: number" pair, so each read reflects the
 * latest show.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Source.DataControl.CarsData.Components;
using Assets.Source.DataControl.GameData;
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
        private static int shown(string output, string name)
        {
            return int.Parse(Regex.Matches(output, name + ": (\\d+)").Last().Groups[1].Value);
        }

        [Fact]
        public void garageChoiceBecomesTheCar()
        {
            using (Game game = new Game())
            {
                CarsResourcesContainer cars = CarsResourcesContainer.instance;
                // bought, as a purchase leaves them
                cars.carsDataSlots[1].carSpecs = new CarSpecifications(50, 80, 60, 40, 70, 40, 40, 70, 40, true, 0);
                // Wheel slot 3 and paint slot 2, which the garage clicks below choose, are indexes
                // 2 and 1.
                cars.wheelsDataSlots[2].wheelSpecs = new WheelSpecifications(true, 0);
                cars.paintDataSlots[1].paintSpecs = new PaintSpecifications(true, 0);
                Vehicle car = (Vehicle)game.race(garage: new[] { "click NextCarButton", "click WheelsButton", "wait 0.1", "click WheelSlotButton 3", "click PaintsButton", "wait 0.1", "click PaintSlotButton 2", "wait 1" });

                string s = game.run("show");
                // Paint slot 2 puts blue on the second car's body, and four WheelsC lines mean
                // every wheel changed.
                Assert.Contains("[mesh] CarBBody " + Color.blue, s);
                Assert.Equal(4, Regex.Matches(s, "\\[mesh\\] WheelsC ").Count);
                foreach (string at in new[] { "FL", "FR", "RL", "RR" })
                {
                    Assert.NotNull(car.transform.Find("Anchor" + at).Find("Wheel" + at).GetComponent<WheelObject>());
                }
                // The traffic and UI masters must refer to the same car instance that the race
                // master returns.
                Assert.Same(car, Object.FindObjectOfType<TrafficMaster>().playerCarReference);
                Assert.Same(car, Object.FindObjectOfType<UiRaceMaster>().playerCar);

                // The chosen car's speed stat of 50 tops out at 150 shown after 13 s of gas; in
                // speedRules a stat of 100 reaches 250.
                Assert.Equal(150, shown(game.run("press GasButton", "wait 13", "show"), "Speed"));
            }
        }

        [Fact]
        public void buttonsDriveTheCar()
        {
            using (Game game = new Game())
            {
                Vehicle car = (Vehicle)game.race();
                string first = game.run("press GasButton", "wait 2", "show");
                string then = game.run("wait 3", "show");
                // Still accelerating: the speed at 2 s is above zero and below the speed at 5 s,
                // and the gear moves from 1 to 2 in between.
                Assert.InRange(shown(first, "Speed"), 1, shown(then, "Speed") - 1);
                Assert.Equal(1, shown(first, "Gear"));
                Assert.Equal(2, shown(then, "Gear"));
                string braked = game.run("release GasButton", "press BrakeButton", "wait 1", "show");
                Assert.InRange(shown(braked, "Speed"), 0, shown(then, "Speed") - 1);

                // Steering moves the car itself sideways, to between 0.1 and 8 within a second,
                // short of the wall at 9.
                game.run("press SteerRightButton", "wait 1");
                Assert.InRange(car.transform.position.x, 0.1f, 8f);
            }
        }

        [Fact]
        public void tiltSteersTheCar()
        {
            using (Game game = new Game())
            {
                // The Controls button in Settings switches to tilt before the race, so the race
                // has no steer buttons, and a tilt of 0.5 steers right.
                Vehicle car = (Vehicle)game.race(menu: new[] { "click SettingsButton", "wait 0.1", "click ControlsButton" });
                Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.name == "SteerRightButton");
                game.run("press GasButton", "tilt 0.5", "wait 1");
                Assert.InRange(car.transform.position.x, 0.1f, 8f);
                Assert.True(car.RawDrivingSpeed > 0f);
            }
        }

        [Fact]
        public void carStaysWhileTheWorldMoves()
        {
            using (Game game = new Game())
            {
                Vehicle car = (Vehicle)game.race();
                game.run("press GasButton", "press SteerRightButton");
                // On every frame the car stays at z 10 while the tiles move at exactly its speed,
                // so forward motion exists only in the tiles.
                Game.frames(60, () =>
                {
                    Assert.Equal(10f, car.transform.position.z);
                    Assert.Equal(car.RawDrivingSpeed, GameDataContainer.instance.tilesMoveSpeed);
                });
                Assert.True(car.RawDrivingSpeed > 5f);
            }
        }

        [Fact]
        public void hitSoundsAndTheCrashStopsTheCar()
        {
            using (Game game = new Game())
            {
                Vehicle car = (Vehicle)game.race();
                car.carAudio.hitSoundClip = Kit.clip("Hit");
                car.carAudio.crashSoundClip = Kit.clip("Crash");
                TrafficCar prefab = TrafficResourcesContainer.instance.trafficCars[0];

                // A traffic car placed on the standing player, with its speed fixed at 0 and not
                // random, only hits: the output is exactly one hit sound.
                TrafficCar slow = Object.Instantiate(prefab, car.transform.position, Quaternion.identity);
                slow.drivingSpeed = 0f;
                slow.isDrivingSpeedRandom = false;
                Assert.Equal("[sound] Hit 0.50\n", game.run("wait 0.2"));
                Object.Destroy(slow.gameObject);

                // After a second of gas the same contact is a crash, and a second later both the
                // car and the tiles have stopped.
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
                Vehicle car = (Vehicle)game.race();
                car.carAudio.gearShiftSoundClip = Kit.clip("Gear");
                float idle = car.carAudio.engineSource.pitch;
                game.run("press GasButton");
                // On each of 660 frames the dashboard shows round(raw × 2.5), and the gear is 1 +
                // shown/40 by integer division, capped at 6: 85 gives gear 3, and 250 would give 7
                // but shows 6.
                Game.frames(660, () =>
                {
                    int speed = car.carDashboard.actualRealSpeed;
                    Assert.Equal(Mathf.RoundToInt(car.RawDrivingSpeed * 2.5f), speed);
                    Assert.Equal(Mathf.Min(1 + speed / 40, 6), car.CurrentRealGear);
                });
                Assert.Equal(250, car.carDashboard.actualRealSpeed);
                Assert.Equal(6, car.CurrentRealGear);
                Assert.True(car.carAudio.engineSource.pitch > idle);

                // Braking from gear 6 to gear 1 passes five shifts, and each one plays the gear
                // sound once.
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
                // Handling of 250 steers fast enough to reach the wall within 60 frames: x never
                // leaves 0 to 9 on the way and ends at 9, and steering left then stops at -9.
                CarsResourcesContainer.instance.carsDataSlots[0].carSpecs.handling = 250;
                Vehicle car = (Vehicle)game.race();
                game.run("press SteerRightButton");
                Game.frames(60, () => Assert.InRange(car.transform.position.x, 0f, 9f));
                Assert.Equal(9f, car.transform.position.x, 3);
                game.run("release SteerRightButton", "press SteerLeftButton");
                Game.frames(90, () => Assert.InRange(car.transform.position.x, -9f, 9f));
                Assert.Equal(-9f, car.transform.position.x, 3);
            }
        }
    }
}
