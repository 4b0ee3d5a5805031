/*
 * Builds the menu scene: a canvas with its memory master and fps text, a scenes master, and the
 * game-type, location and settings panels whose buttons call those panels' own methods. The
 * settings panel is opened and closed by buttons that toggle its object, and the canvas buttons
 * lead to the settings, the garage and quitting.
 */
using Assets.Source.Game.Scenes;
using Assets.Source.Memory;
using Assets.Source.UI;
using UnityEngine;

namespace TrafficRacer.Example
{
    public static partial class Scenes
    {
        // menu: game type, location and settings panels, the way to the garage and out.
        private static void menu()
        {
            Transform canvas = Kit.panel("MenuCanvas").transform;
            ScenesMaster scenes = Kit.add<ScenesMaster>("ScenesMaster");
            memoryMaster(canvas);

            GameTypePanel gameType = Kit.panel("GameTypePanel", canvas).AddComponent<GameTypePanel>();
            // The panel keeps both high-score texts, which start empty.
            gameType.highestScoreOneWayText = Kit.text("HighestScoreOneWay", gameType.transform);
            gameType.highestScoreTwoWaysText = Kit.text("HighestScoreTwoWays", gameType.transform);
            Kit.button("OneWayButton", gameType.transform, gameType.selectGameTypeOneWay);
            Kit.button("TwoWaysButton", gameType.transform, gameType.selectGameTypeTwoWays);

            LocationPanel location = Kit.panel("LocationPanel", canvas).AddComponent<LocationPanel>();
            Kit.button("WorldAButton", location.transform, location.chooseLocationWorldA);
            Kit.button("WorldBButton", location.transform, location.chooseLocationWorldB);

            SettingsPanel settings = Kit.panel("SettingsPanel", canvas).AddComponent<SettingsPanel>();
            settings.musicLevelFillImage = Kit.image("MusicLevel", settings.transform, true);
            settings.soundLevelFillImage = Kit.image("SoundLevel", settings.transform, true);
            // Each label is a child of its button, and the Text is stored on the settings panel.
            settings.qualityButtonText = Kit.text("QualityText", Kit.button("QualityButton", settings.transform, settings.switchQuality).transform);
            settings.controlsButtonText = Kit.text("ControlsText", Kit.button("ControlsButton", settings.transform, settings.switchControl).transform);
            Kit.button("SoundUpButton", settings.transform, settings.SoundFxRise);
            Kit.button("SoundDownButton", settings.transform, settings.SoundFxLower);
            Kit.button("MusicUpButton", settings.transform, settings.MusicRise);
            Kit.button("MusicDownButton", settings.transform, settings.MusicLower);
            // Closing and opening only toggle the object; no settings panel method is called.
            Kit.button("CloseSettingsButton", settings.transform, () => settings.gameObject.SetActive(false));

            Kit.button("SettingsButton", canvas, () => settings.gameObject.SetActive(true));
            Kit.button("GarageButton", canvas, scenes.loadGarageScene);
            Kit.button("QuitButton", canvas, scenes.quitGame);
        }

        private static void memoryMaster(Transform canvas)
        {
            // Shared with the race UI: the memory master and its fps text are both children of the
            // given canvas.
            MemoryMaster memory = Kit.add<MemoryMaster>("MemoryMaster", canvas);
            memory.fpsText = Kit.text("FpsText", canvas);
        }
    }
}
