/*
 * Tests the garage screen from end to end: each test starts a fresh Game, enters the garage, sends
 * it text commands such as click, wait, swipe and show, and checks the printed dump along with the
 * live profile and car data. The garage helper does the setup most tests share, count tallies dump
 * lines by prefix, and cash reads the profile's balance again on every use. The using blocks
 * matter, because disposing the Game resets the engine and restores the console, so one test's
 * scene and data never reach the next. The figures assume a profile that starts with 1000 cash,
 * which the tests that buy nothing confirm.
 */
using System.Linq;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.GarageSystem;
using UnityEngine;
using Xunit;

namespace TrafficRacer.Tests
{
    public class GarageTests
    {
        /// <summary>
        /// Loads the garage directly through enter, which first lets the start-up loading screen
        /// finish so that its pending load cannot override this one.
        /// </summary>
        private static Game garage()
        {
            Game game = new Game();
            game.enter("garage");
            return game;
        }

        /// <summary>
        /// Matches lines that begin with the prefix rather than whole lines, so "[mesh] Car" also
        /// counts "[mesh] CarCBody".
        /// </summary>
        private static int count(string output, string line)
        {
            return output.Split('\n').Count(l => l.StartsWith(line));
        }

        private static int cash => ProfileDataContainer.instance.cash;

        [Fact]
        public void browseCars()
        {
            using (Game game = garage())
            {
                string s = game.run("wait 1", "show");
                // The first car is selected on entry: its speed bar reads 40, and Prev is disabled
                // because no car comes before it.
                Assert.Contains("SpeedBarValue: 40", s);
                Assert.Contains("[button] PrevCarButton (not interactable)", s);
                Assert.Contains("[button] PlayButton", s);

                s = game.run("click NextCarButton", "wait 1", "show");
                // Each bar is shown both as a value and as a fill of value/100, so 50, 40, 40
                // become 0.50, 0.40, 0.40.
                Assert.Contains("SpeedBarValue: 50\nHandlingBarValue: 40\nBrakingBarValue: 40", s);
                Assert.Contains("[fill] SpeedBarFill 0.50\n[fill] HandlingBarFill 0.40\n[fill] BrakingBarFill 0.40", s);
                Assert.Contains("[button] PrevCarButton\n", s);
                // The second car is still locked, so Buy takes the place of Play.
                Assert.Contains("[button] BuyCarButton", s);
                Assert.DoesNotContain("PlayButton", s);

                s = game.run("click NextCarButton", "wait 1", "show");
                Assert.Contains("SpeedBarValue: 60", s);
                Assert.Contains("[button] NextCarButton (not interactable)", s);
                // Exactly one line starts with "[mesh] Car", so the earlier cars' meshes are gone
                // and only the last car remains; its Next button is now disabled.
                Assert.Equal(1, count(s, "[mesh] Car"));
                Assert.Contains("[mesh] CarCBody", s);
            }
        }

        [Fact]
        public void wheels()
        {
            using (Game game = garage())
            {
                string s = game.run("click WheelsButton", "wait 1", "show");
                // Three slots, two of them locked; four WheelsA lines mean one mesh for each wheel
                // of the current car.
                Assert.Equal(3, count(s, "[button] WheelSlotButton"));
                Assert.Equal(2, count(s, "[image] LockImage Lock"));
                Assert.Equal(4, count(s, "[mesh] WheelsA"));

                // Choosing the locked third slot previews WheelsC on all four wheels, while Buy
                // replaces Play until that slot is bought.
                s = game.run("click WheelSlotButton 3", "wait 1", "show");
                Assert.Equal(4, count(s, "[mesh] WheelsC"));
                Assert.Equal(0, count(s, "[mesh] WheelsA"));
                Assert.Contains("[button] BuyButton", s);
                Assert.DoesNotContain("PlayButton", s);
            }
        }

        [Fact]
        public void paint()
        {
            using (Game game = garage())
            {
                string s = game.run("click PaintsButton", "wait 1", "show");
                // Each slot image carries its paint colour; choosing the third slot paints the
                // first car's body green.
                Assert.Contains("[image] PaintSlotButton RGBA(1.000, 0.300, 0.000, 1.000)", s);
                Assert.Contains("[image] PaintSlotButton RGBA(0.000, 0.000, 1.000, 1.000)", s);
                Assert.Contains("[image] PaintSlotButton RGBA(0.000, 1.000, 0.000, 1.000)", s);
                Assert.Contains("[mesh] CarABody RGBA(0.000, 1.000, 0.000, 1.000)", game.run("click PaintSlotButton 3", "wait 1", "show"));
            }
        }

        [Fact]
        public void upgrades()
        {
            using (Game game = garage())
            {
                // All three upgrade buttons start at the same price of 100.
                Assert.Equal(3, count(game.run("click UpgradesButton", "wait 1", "show"), "UpgradePrice: 100"));

                // One speed upgrade moves the bar from 40 to 50 and cash from 1000 to 900, and the
                // next price becomes 200; the sound line prints its 0.50 volume.
                string s = game.run("click SpeedUpgradeButton", "wait 1", "show");
                Assert.Contains("[sound] Upgrade 0.50", s);
                Assert.Contains("SpeedBarValue: 50", s);
                Assert.Contains("UpgradePrice: 200", s);
                Assert.Equal(900, cash);

                // Two more steps cost 200 + 300, leaving 400 cash; speed reaches the cap of 70, so
                // that row shows the full image and only two prices remain.
                s = game.run("click SpeedUpgradeButton", "wait 1", "click SpeedUpgradeButton", "wait 1", "show");
                Assert.Contains("SpeedBarValue: 70", s);
                Assert.Contains("[image] UpgradeFullImage UpgradeFull", s);
                Assert.Equal(2, count(s, "UpgradePrice"));
                Assert.Equal(400, cash);

                // With 30 cash the braking upgrade at 100 is refused: the pop-up names the 70
                // still missing, braking stays at 30 and no money moves.
                ProfileDataContainer.instance.cash = 30;
                s = game.run("click BrakingUpgradeButton", "wait 1", "show");
                Assert.Contains("PopUpMessage: You still need <size=25><color=red>70</color></size> cash to get this.", s);
                Assert.Contains("BrakingBarValue: 30", s);
                Assert.DoesNotContain("[sound] Upgrade", s);
                Assert.Equal(30, cash);

                // another car's speed is not full: its price shows again
                s = game.run("click NextCarButton", "wait 1", "show");
                Assert.DoesNotContain("UpgradeFullImage", s);
                Assert.Equal(3, count(s, "UpgradePrice"));
            }
        }

        [Fact]
        public void buying()
        {
            using (Game game = garage())
            {
                // The second wheel slot costs 300 (1000 to 700); once bought it is unlocked, its
                // price is set to 0, only one lock remains and Play returns.
                string s = game.run("click WheelsButton", "wait 0.1", "click WheelSlotButton 2", "wait 1", "click BuyButton", "wait 1", "show");
                Assert.Contains("[sound] Purchase 0.50", s);
                Assert.Contains("[button] PlayButton", s);
                Assert.Equal(1, count(s, "[image] LockImage"));
                Assert.Equal(700, cash);
                Assert.True(CarsResourcesContainer.instance.wheelsDataSlots[1].wheelSpecs.isUnlocked);
                Assert.Equal(0, CarsResourcesContainer.instance.wheelsDataSlots[1].wheelSpecs.price);

                // The second car costs 800, so with 700 the refusal names a shortfall of 100 and
                // the car stays locked.
                s = game.run("click NextCarButton", "wait 1", "click BuyCarButton", "wait 1", "show");
                Assert.Contains("You still need <size=25><color=red>100</color></size>", s);
                Assert.DoesNotContain("Purchase", s);
                Assert.False(CarsResourcesContainer.instance.carsDataSlots[1].carSpecs.isUnlocked);
                Assert.Equal(700, cash);
            }
        }

        [Fact]
        public void addCashPopUp()
        {
            using (Game game = garage())
            {
                game.run("click NextCarButton", "click NextCarButton", "wait 1");
                // On the third car, Confirm on the buy pop-up opens the add-cash panel, here with
                // no store, instead of buying, so cash stays 1000.
                string s = game.run("click BuyCarButton", "wait 1", "click ConfirmButton", "wait 1", "show");
                Assert.Contains("AddCashText: No store", s);
                Assert.DoesNotContain("PopUpMessage", s);
                Assert.Equal(1000, cash);

                // Two clicks on Buy show one pop-up, not two, and Cancel closes it without
                // blocking a later one.
                s = game.run("click CloseAddCashButton", "click BuyCarButton", "wait 1", "click BuyCarButton", "wait 1", "show");
                Assert.DoesNotContain("AddCashText", s);
                Assert.Equal(1, count(s, "PopUpMessage"));

                Assert.DoesNotContain("PopUpMessage", game.run("click CancelButton", "wait 1", "show"));
                Assert.Contains("PopUpMessage", game.run("click BuyCarButton", "wait 1", "show"));
            }
        }

        [Fact]
        public void swipeAndAutoRotationTurnTheGarage()
        {
            using (Game game = garage())
            {
                // Reads the world y angle of the garage root: one second of auto rotation turns it
                // about 5 degrees, and the swipe of 100 brings the total to about 57.
                Transform garage = GarageMaster.instance.transform;
                float y = garage.eulerAngles.y;
                game.run("wait 1");
                Assert.InRange(garage.eulerAngles.y - y, 4.9f, 5.1f);
                game.run("swipe 100");
                Assert.InRange(garage.eulerAngles.y - y, 56.9f, 57.1f);
            }
        }

        [Fact]
        public void upgradeStopsAtTheLimit()
        {
            using (Game game = new Game())
            {
                // Set before entering, so the garage reads a speed already at the cap of 70; the
                // upgrade is then refused with a message and costs nothing.
                CarsResourcesContainer.instance.carsDataSlots[0].carSpecs.speed = 70;
                game.enter("garage");
                string s = game.run("click UpgradesButton", "wait 1", "click SpeedUpgradeButton", "wait 1");
                Assert.Contains("Speed upgrade has reached its limitations.", s);
                Assert.DoesNotContain("[sound] Upgrade", s);
                Assert.Equal(70, GarageMaster.instance.speed);
                Assert.Equal(1000, cash);
            }
        }

        [Fact]
        public void purchasesAtExactlyTheCashLeftSucceed()
        {
            using (Game game = garage())
            {
                // Exactly 800 buys the second car: cash equal to the price is enough, leaving 0,
                // and the car's price is set to 0.
                ProfileDataContainer.instance.cash = 800;
                Assert.Contains("[sound] Purchase", game.run("click NextCarButton", "wait 1", "click BuyCarButton", "wait 1"));
                Assert.True(CarsResourcesContainer.instance.carsDataSlots[1].carSpecs.isUnlocked);
                Assert.Equal(0, CarsResourcesContainer.instance.carsDataSlots[1].carSpecs.price);

                Assert.Equal(0, cash);

                // In the same way, 100 pays for the first speed upgrade of the second car, which
                // is still selected, raising its speed from 50 to 60.
                ProfileDataContainer.instance.cash = 100;
                game.run("click UpgradesButton", "wait 1", "click SpeedUpgradeButton", "wait 1");
                Assert.Equal(60, GarageMaster.instance.speed);
                Assert.Equal(0, cash);
            }
        }

        [Fact]
        public void slotAndPopUpButtonsPlayTheClickSound()
        {
            using (Game game = garage())
            {
                // Each click on a slot or on the pop-up's Cancel must play exactly one click sound
                // at 0.50, neither none nor two.
                game.run("click PaintsButton", "wait 1");
                Assert.Equal(1, count(game.run("click PaintSlotButton"), "[sound] Click 0.50"));
                game.run("click WheelsButton", "wait 1");
                Assert.Equal(1, count(game.run("click WheelSlotButton"), "[sound] Click 0.50"));
                game.run("click NextCarButton", "click NextCarButton", "wait 1", "click BuyCarButton", "wait 1");
                Assert.Equal(1, count(game.run("click CancelButton"), "[sound] Click 0.50"));
            }
        }
    }
}
