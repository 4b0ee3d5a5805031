/*
 * Tests the menu's controls by clicking them and reading both the show dump and the data
 * containers they write to. The game type and world buttons set enums on the game data. The
 * settings buttons step quality, sound, music and the control scheme, and quality is passed on to
 * the engine's QualitySettings.
 */
using Assets.Source.Audio.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.SettingsData;
using UnityEngine;
using Xunit;

namespace TrafficRacer.Tests
{
    public class MenuTests
    {
        [Fact]
        public void gameTypeShowsTheHighestScoresAndLocation()
        {
            using (Game game = new Game())
            {
                game.enter("menu");
                // Set after the menu has loaded yet still shown after the clicks, so the panel
                // shows the profile's scores as they are then, not as they were at scene load.
                ProfileDataContainer.instance.highestScoreOneWay = 120;
                ProfileDataContainer.instance.highestScoreTwoWays = 340;
                string s = game.run("click TwoWaysButton", "click WorldBButton", "wait 0.1", "show");
                Assert.Contains("HighestScoreOneWay: 120\nHighestScoreTwoWays: 340", s);
                Assert.Equal(GameDataContainer.GAME_TYPE.TWO_WAYS, GameDataContainer.instance.gameType);
                Assert.Equal(GameDataContainer.WORLD_TYPE.WORLD_B, GameDataContainer.instance.worldType);

                game.run("click OneWayButton", "click WorldAButton");
                Assert.Equal(GameDataContainer.GAME_TYPE.ONE_WAY, GameDataContainer.instance.gameType);
                Assert.Equal(GameDataContainer.WORLD_TYPE.WORLD_A, GameDataContainer.instance.worldType);
            }
        }

        [Fact]
        public void settings()
        {
            using (Game game = new Game())
            {
                game.enter("menu");
                // The second AudioSource on the audio object carries the music volume.
                float music() => AudioObject.instance.GetComponents<AudioSource>()[1].volume;

                string s = game.run("click SettingsButton", "wait 0.1", "show");
                Assert.Contains("QualityText: MEDIUM", s);
                Assert.Contains("ControlsText: BUTTONS", s);
                // Quality cycles MEDIUM, HIGH, LOW and back, and each step must reach the engine;
                // MEDIUM is level 1.
                foreach (string level in new[] { "HIGH", "LOW", "MEDIUM" })
                {
                    Assert.Contains("QualityText: " + level, game.run("click QualityButton", "wait 0.1", "show"));
                    Assert.Equal((int)SettingsDataContainer.instance.QualityLevel, QualitySettings.GetQualityLevel());
                }
                Assert.Equal(1, QualitySettings.GetQualityLevel());

                // From 0.50 each button moves its level by 0.10, and the click plays at the new
                // sound level of 0.60.
                s = game.run("click SoundUpButton", "click MusicDownButton", "wait 0.1", "show");
                Assert.Contains("[sound] Click 0.60", s);
                Assert.Contains("[fill] MusicLevel 0.40\n[fill] SoundLevel 0.60", s);
                Assert.Equal(0.4f, music(), 3);

                s = game.run("click SoundDownButton", "click SoundDownButton", "click MusicUpButton", "click MusicUpButton", "wait 0.1", "show");
                Assert.Contains("[fill] MusicLevel 0.60\n[fill] SoundLevel 0.40", s);
                Assert.Equal(0.6f, music(), 3);
                // Six more steps down from 0.40 go past the bottom of the range; the two raises
                // that follow end with the click at 0.10.
                for (int i = 0; i < 6; i++)
                {
                    game.run("click SoundDownButton", "wait 0.1");
                }
                game.run("click SoundUpButton");
                Assert.Contains("[sound] Click 0.10", game.run("click SoundUpButton"));

                // The Controls button toggles between the two schemes.
                Assert.Contains("ControlsText: TILT", game.run("click ControlsButton", "wait 0.1", "show"));
                Assert.Contains("ControlsText: BUTTONS", game.run("click ControlsButton", "wait 0.1", "show"));
            }
        }
    }
}
