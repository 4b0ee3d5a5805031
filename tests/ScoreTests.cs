/*
 * Runs whole races through the Game harness and checks the scoring kept by RaceMaster: distance,
 * close overtakes, high-speed and opposite-lane time, their sum, the results and cash rewards at
 * game over, pausing, and the game-over buttons. Each test opens its own Game in a using block and
 * starts a race. It feeds scripted commands to run, then reads numbers back either from the text
 * that "show" prints, parsed by val, or straight from RaceMaster and the profile singletons. place
 * takes an idle car from the traffic pool so the test can put a car beside or ahead of the player.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.GamePreferences;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.Game.Race;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.Components;
using Assets.Source.Vehicles.TrafficCars;
using UnityEngine;
using Xunit;

namespace TrafficRacer.Tests
{
    public class ScoreTests
    {
        /// <summary>
        /// Both properties read the singleton on every access, so they always refer to the race of
        /// the Game that is open at that moment.
        /// </summary>
        private static RaceMaster race => RaceMaster.instance;
        private static BasePlayerCar player => RaceMaster.instance.playerCarReference;

        // The last value shown for that name.
        private static float val(string shown, string name)
        {
            // The pattern is anchored per line with Multiline, so "Distance" does not match the
            // "DistanceScore: " line. Last picks the newest value when the text holds several
            // shows, and it throws if the name never appears. The name goes into the pattern
            // unescaped, and parsing uses the current culture, so the printed decimal separator
            // must match it.
            return float.Parse(Regex.Matches(shown, "^" + name + ": (\\S+)", RegexOptions.Multiline).Last().Groups[1].Value, CultureInfo.CurrentCulture);
        }

        // A pooled traffic car, driving from that place.
        private static TrafficCar place(float x, float z)
        {
            // First throws when every pooled car is already active. The position is set before
            // SetActive, so the car is at its new place when it becomes active.
            GameObject car = TrafficMaster.instance.trafficCarsPool.First(c => !c.activeSelf);
            car.transform.position = new Vector3(x, 0f, z);
            car.SetActive(true);
            return car.GetComponent<TrafficCar>();
        }

        [Fact]
        public void distanceAndItsScoreGrowWithSpeedAndTime()
        {
            using (Game game = new Game())
            {
                game.race();
                // Without gas, the distance is still 0 after 0.4 s.
                Assert.Equal(0, val(game.run("wait 0.4", "show"), "Distance"));
                string first = game.run("press GasButton", "wait 2", "show");
                string second = game.run("wait 2", "show");
                float d1 = val(first, "Distance"), d2 = val(second, "Distance");
                // d2 - d1 > d1 means the second 2 s covered more ground than the first, so the car
                // was still speeding up.
                Assert.True(d1 > 0 && d2 - d1 > d1);
                Assert.True(val(second, "Speed") > val(first, "Speed"));
                // The distance score is the distance itself, one point per unit.
                Assert.Equal(d2, val(second, "DistanceScore"));
            }
        }

        [Fact]
        public void closeOvertakeAddsToCountAndScore()
        {
            using (Game game = new Game())
            {
                game.race();
                // A car one lane to the right of the player, 10 ahead, counts as one close
                // overtake within 0.5 s, worth 50 points, and does not end the race.
                place(2.5f, 10f);
                string shown = game.run("wait 0.5", "show");
                Assert.Equal(1, val(shown, "CloseOvertakes"));
                Assert.Equal(50, val(shown, "OvertakesScore"));
                Assert.True(race.IsGameOn);
            }
        }

        [Fact]
        public void highSpeedAndOppositeLanesAddToTotalScore()
        {
            using (Game game = new Game())
            {
                game.race(new[] { "click TwoWaysButton" });
                // 7.5 s of gas builds high speed. Steering left for 1.7 s then moves the player
                // across to the negative-x lanes, which run the other way in a two-way race, so
                // opposite-lane time starts to count.
                string shown = game.run("press GasButton", "wait 7.5", "press SteerLeftButton", "wait 1.7", "release SteerLeftButton", "wait 1", "show");
                Assert.True(race.IsGameOn);
                Assert.True(val(shown, "HighSpeedScore") > 0);
                Assert.True(val(shown, "OppositeDirScore") > 0 && val(shown, "OppositeDirTime") > 0);
                // The total is exactly the sum of the four partial scores.
                Assert.Equal(val(shown, "DistanceScore") + val(shown, "OvertakesScore") + val(shown, "HighSpeedScore") + val(shown, "OppositeDirScore"), val(shown, "TotalScore"));
            }
        }

        [Fact]
        public void crashEndsTheRaceAndPaysTheReward()
        {
            using (Game game = new Game())
            {
                game.race();
                // This car beside the player earns the close overtake. After 8 s of gas, a second
                // car placed in the player's lane, 13 ahead, causes the crash.
                place(2.5f, 10f);
                game.run("press GasButton", "wait 8");
                place(0f, 13f);
                // The results appear between 1.9 s and 2.1 s after the crash, together with an
                // interstitial ad line.
                Assert.DoesNotContain("TotalScoreResult", game.run("wait 1.9", "show"));
                string over = game.run("wait 0.2", "show");
                Assert.Contains("[ad] interstitial", over);
                GamePrefsContainer prefs = GamePrefsContainer.instance;
                // Each reward is its tracker times its cash ratio from the preferences, rounded to
                // the nearest whole number. The opposite-direction reward is 0 here because the
                // race is one-way and the player never left its lane.
                int distance = Mathf.RoundToInt(race.DistanceTraveled * prefs.distanceCashRatio);
                int overtakes = Mathf.RoundToInt(race.CloseOvertakes * prefs.overtakeCashRatio);
                int highSpeed = Mathf.RoundToInt(race.HighSpeedTime * prefs.keepAboveCashRatio);
                Assert.True(distance > 0 && overtakes > 0 && highSpeed > 0);
                Assert.Equal(race.TotalScore, val(over, "TotalScoreResult"));
                Assert.Equal(race.DistanceTraveled, val(over, "DistanceResult"));
                Assert.Equal(race.CloseOvertakes, val(over, "CloseOvertakesResult"));
                Assert.Equal(race.HighSpeedTime, val(over, "KeepAboveResult"));
                Assert.Equal(distance, val(over, "DistanceReward"));
                Assert.Equal(overtakes, val(over, "CloseOvertakesReward"));
                Assert.Equal(highSpeed, val(over, "KeepAboveReward"));
                Assert.Equal(0, val(over, "OppositeDirectionReward"));
                Assert.Equal(distance + overtakes + highSpeed, val(over, "TotalCashReward"));
                // The profile starts with 1000 cash, and the whole reward is added to it.
                Assert.Equal(1000 + distance + overtakes + highSpeed, ProfileDataContainer.instance.cash);
                Assert.Equal(race.TotalScore, ProfileDataContainer.instance.highestScoreOneWay);
            }
        }

        [Fact]
        public void pauseStopsTimeAndASecondPressResumes()
        {
            using (Game game = new Game())
            {
                game.race();
                // A car far ahead in the right lane serves as a marker of whether traffic moves.
                TrafficCar car = place(7.5f, 60f);
                game.run("press GasButton", "wait 2");
                Assert.Contains("[ad] interstitial", game.run("click PauseButton"));
                float z = car.transform.position.z, speed = player.RawDrivingSpeed, x = player.transform.position.x;
                int distance = race.DistanceTraveled;
                string paused = game.run("press SteerRightButton", "wait 1", "show");
                Assert.Contains("[button] ResumeButton", paused);
                Assert.DoesNotContain("[button] PauseButton", paused);
                // While paused, holding steer and waiting change nothing: not the traffic, the
                // player's speed or x, or the distance.
                Assert.Equal((z, speed, x, distance), (car.transform.position.z, player.RawDrivingSpeed, player.transform.position.x, race.DistanceTraveled));
                string resumed = game.run("release SteerRightButton", "click ResumeButton", "wait 0.5", "show");
                // Resuming shows no ad, and the pause button comes back.
                Assert.DoesNotContain("[ad]", resumed);
                Assert.Contains("[button] PauseButton", resumed);
                Assert.True(car.transform.position.z != z && race.DistanceTraveled > distance);
            }
        }

        [Fact]
        public void gameOverButtonsLoadTheirScenes()
        {
            using (Game game = new Game())
            {
                game.race();
                foreach ((string button, string scene) in new[] { ("Restart", "Race"), ("Garage", "Garage"), ("MainMenu", "Menu") })
                {
                    // After the Garage button the game sits in the garage, so Play and a 4.5 s
                    // load are needed to be back in a race before the next button.
                    if (Engine.sceneName == "garage")
                    {
                        game.run("click PlayButton", "wait 4.5");
                    }
                    // A car straight ahead crashes into the player, and 2.2 s later the game-over
                    // panel and its buttons are up.
                    place(0f, 10f);
                    string shown = game.run("wait 2.2", "click " + button + "Button", "wait 0.1", "show");
                    // Each button goes first to a scene named "loading" plus the target, and 4 s
                    // later the target scene is active under its lower-case name.
                    Assert.Contains("scene: loading" + scene, shown);
                    Assert.Contains("scene: " + scene.ToLower(), game.run("wait 4", "show"));
                }
            }
        }

        [Fact]
        public void trackersKeepTheirRules()
        {
            using (Game game = new Game())
            {
                game.race(new[] { "click TwoWaysButton" });
                // With the player component off, the test sets the dashboard speed and position
                // itself.
                player.enabled = false;
                player.carDashboard.actualRealSpeed = 99;
                game.run("wait 1.16");
                // At 99 km/h (27.5 m/s) the distance after the wait is 32, and no high-speed time
                // counts. The threshold is therefore above 99.
                Assert.Equal((32, 32, 0f, 0f), (race.DistanceTraveled, race.DistanceScore, race.HighSpeedTime, race.OppositeDirTime));
                player.carDashboard.actualRealSpeed = 100;
                player.transform.position = new Vector3(-5f, 0f, 10f);
                game.run("wait 1.16");
                // At 100 km/h, 32 more units bring the distance score to 64, and high-speed score
                // starts. At x -5 the player is in an opposite lane, so opposite-direction score
                // grows too.
                Assert.Equal((64, 11, 23), (race.DistanceScore, race.HighSpeedScore, race.OppositeDirScore));
                // The 7/6 s asserted shows the 1.16 s wait ran as a whole number of frames.
                Assert.Equal(7f / 6f, race.OppositeDirTime, 3);
                GameDataContainer.instance.gameType = GameDataContainer.GAME_TYPE.ONE_WAY;
                game.run("wait 0.5");
                // Once the game type is one-way, the opposite score stops growing, even with the
                // player still at x -5.
                Assert.Equal(23, race.OppositeDirScore);
            }
        }

        [Fact]
        public void noScoreAfterTheCrashAndALowerScoreKeepsTheHighest()
        {
            using (Game game = new Game())
            {
                game.race(new[] { "click TwoWaysButton" });
                // The stored two-way record is set far above anything this short race can reach.
                ProfileDataContainer.instance.highestScoreTwoWays = 100000;
                player.enabled = false;
                player.carDashboard.actualRealSpeed = 120;
                player.transform.position = new Vector3(-5f, 0f, 10f);
                game.run("wait 0.5");
                // A car placed on the player's own spot makes the crash.
                place(-5f, 10f);
                game.run("wait 0.1");
                var scores = (race.TotalScore, race.DistanceTraveled, race.CloseOvertakes, race.HighSpeedTime, race.OppositeDirTime);
                place(-10f, 10f);
                string over = game.run("wait 2.2", "show");
                // None of the trackers change after the crash, even with another car passing
                // nearby for 2.2 s.
                Assert.Equal(scores, (race.TotalScore, race.DistanceTraveled, race.CloseOvertakes, race.HighSpeedTime, race.OppositeDirTime));
                Assert.True(scores.TotalScore > 0);
                Assert.Equal(scores.TotalScore, val(over, "TotalScoreResult"));
                // The lower score leaves the two-way record untouched, and the one-way record
                // stays 0.
                Assert.Equal((100000, 0), (ProfileDataContainer.instance.highestScoreTwoWays, ProfileDataContainer.instance.highestScoreOneWay));
            }
        }
    }
}
