/*
 * Tests the timed screens: loading scenes that move on to their target after about four seconds,
 * their filling and turning indicators, the logo sequence, the fps counter, the race camera and
 * the screenshot key. Time advances through wait commands or through Engine.frame at a chosen
 * step. State is read either from the show dump or directly from components found by name. Each
 * test owns a Game, so the engine is reset before and after it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TrafficRacer.Tests
{
    public class LoadingTests
    {
        [Fact]
        public void loadingScreensLoadTheirTargetAfterTheDelay()
        {
            using (Game game = new Game())
            {
                // Walks the whole cycle from start-up: each step must still be on its loading
                // scene at 3.9 s and on the target at 4.2 s. An interstitial ad shows only on the
                // way back to the menu and on the way to the race, never on the first menu load or
                // the garage loads.
                foreach ((string command, string scene, bool ad) in new[] { ("wait 0", "Menu", false), ("click GarageButton", "Garage", false), ("click MenuButton", "Menu", true), ("click GarageButton", "Garage", false), ("click PlayButton", "Race", true) })
                {
                    string shown = game.run(command, "wait 3.9", "show");
                    Assert.Equal(ad, shown.Contains("[ad] interstitial"));
                    Assert.Contains("scene: loading" + scene, shown);
                    Assert.Contains("scene: " + scene.ToLower(), game.run("wait 0.3", "show"));
                }
            }
        }

        [Fact]
        public void indicatorFillsEmptiesAndTurnsWhileShown()
        {
            using (Game game = new Game())
            {
                // At 0.4 s the fill is above 0.8, by 0.9 s it has dropped by more than 0.3 and the
                // panel has turned about 28 degrees, and by 3.2 s the indicator is hidden.
                game.enter("loadingGarage");
                Image fill = Game.find<Image>("LoadingIndicator");
                game.run("wait 0.4");
                float full = fill.fillAmount;
                game.run("wait 0.5");
                Assert.True(full > 0.8f && fill.fillAmount < full - 0.3f);
                Assert.InRange(Game.find<RectTransform>("LoadingPanel").localEulerAngles.z, 27f, 29f);
                game.run("wait 2.3");
                Assert.False(fill.gameObject.activeInHierarchy);
            }
        }

        [Fact]
        public void facebookIndicatorTurnsByItsAngleEachStep()
        {
            using (Game game = new Game())
            {
                game.enter("loadingGarage");
                Transform indicator = Game.find<Transform>("FacebookIndicator");
                // Turns in steps rather than smoothly: still 0 degrees at 0.2 s and exactly 45 at
                // 0.3 s.
                game.run("wait 0.2");
                Assert.Equal(0f, indicator.localEulerAngles.z, 1);
                game.run("wait 0.1");
                Assert.Equal(45f, indicator.localEulerAngles.z, 1);
            }
        }

        [Fact]
        public void logoFadesItsBackgroundAndSwapsInTurn()
        {
            using (Game game = new Game())
            {
                // No enter here, so these objects come from the scenes a fresh Game starts in.
                // Logo B shows first over a half-faded black, and A replaces it by 2.1 s.
                Image logo = Game.find<Image>("LogoScreen");
                Image black = Game.find<Image>("BlackBackground");
                game.run("wait 0.5");
                Assert.Equal("LogoB", logo.sprite.name);
                Assert.InRange(black.color.a, 0.4f, 0.6f);
                game.run("wait 1");
                Assert.Equal("LogoB", logo.sprite.name);
                Assert.InRange(black.color.a, 0.3f, 0.6f);
                game.run("wait 0.6");
                Assert.Equal("LogoA", logo.sprite.name);
            }
        }

        [Fact]
        public void fpsTextShowsTheRateInItsColour()
        {
            using (Game game = new Game())
            {
                game.enter("menu");
                Text fps = Game.find<Text>("FpsText");
                // Ninety frames at a fixed step settle the counter on that rate; 20 shows red, 27
                // yellow and 40 green.
                foreach ((int rate, Color colour) in new[] { (20, Color.red), (27, Color.yellow), (40, Color.green) })
                {
                    for (int i = 0; i < 90; i++)
                    {
                        Engine.frame(1f / rate);
                    }
                    Assert.Equal(rate.ToString(), fps.text);
                    Assert.Equal(colour, fps.color);
                }
            }
        }

        [Fact]
        public void raceCameraFollowsItsTargetAndTheMirrorIsFlipped()
        {
            using (Game game = new Game())
            {
                game.enter("race");
                Transform camera = Game.find<Camera>("MainCamera").transform;
                Transform target = Game.find<Transform>("CameraTarget");
                // With the target at x 5, z 10, half a second later the camera matches its x,
                // stays 10 behind at z 0, sits 3.5 to 4.9 above it and looks straight at it.
                target.position = new Vector3(5f, 3f, 10f);
                game.run("wait 0.5");
                Assert.Equal(5f, camera.position.x, 2);
                Assert.Equal(0f, camera.position.z, 2);
                Assert.InRange(camera.position.y, 6.5f, 7.9f);
                Assert.True(Vector3.Distance(camera.forward, (target.position - camera.position).normalized) < 0.01f);
                // A negative m00 mirrors the x axis, so the mirror's image is flipped
                // horizontally.
                Assert.True(Game.find<Camera>("MirrorCamera").projectionMatrix.m00 < 0f);
            }
        }

        [Fact]
        public void returnKeyWritesAScreenshotAtMostOnceIn5s()
        {
            using (Game game = new Game())
            {
                game.enter("garage");
                // The first press writes WheelSprite0.png; a second press at 4.8 s writes nothing,
                // and one at 5.1 s writes the next index.
                string shot = Application.dataPath + "/Resources/Screenshots/WheelSprite";
                game.run("key return", "wait 4.8", "key return");
                Assert.True(File.Exists(shot + "0.png"));
                Assert.False(File.Exists(shot + "1.png"));
                game.run("wait 0.3", "key return");
                Assert.True(File.Exists(shot + "1.png"));
            }
        }
    }
}
