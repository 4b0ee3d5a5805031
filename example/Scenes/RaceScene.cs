/*
 * Builds the race scene in code: the scene, race and player masters, a traffic container, two road
 * tiles per world kept as inactive templates, the walls and the opposite-lanes box, four spawn
 * lanes with a spawn zone and two disable triggers, a following camera and a backward mirror
 * camera, then the race UI. Positions line up across the road: lanes at x ±2.5 and ±7.5, walls
 * whose inner faces sit at ±10, and boxes 20 wide to match. raceUi wires the dashboard texts, the
 * input master, the pause panel and the game-over panel to UiRaceMaster and the game-over
 * components.
 */
using System.Collections.Generic;
using Assets.Source.Containers;
using Assets.Source.DataControl.Components;
using Assets.Source.Game.Components;
using Assets.Source.Game.Components.Base;
using Assets.Source.Game.Race;
using Assets.Source.Game.Scenes;
using Assets.Source.Native;
using Assets.Source.TileControl.Base;
using Assets.Source.TileControl.Master;
using Assets.Source.TileControl.Tiles;
using Assets.Source.UI;
using Assets.Source.UI.Master;
using Assets.Source.UI.Screens;
using Assets.Source.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace TrafficRacer.Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Both the connection point and the edge point of a tile sit this far ahead of its origin
        /// along z.
        /// </summary>
        public const float TILE_LENGTH = 40f;

        // race: the masters, the road with its walls, lanes, spawn points and triggers, the
        // cameras and the race UI.
        private static void race()
        {
            ScenesMaster scenes = Kit.add<ScenesMaster>("ScenesMaster");
            Kit.add<RaceMaster>("RaceMaster");
            Kit.add<PlayerCreator>("PlayerCreator");
            // The traffic container is its own root object, handed to the container master.
            Kit.add<ContainerMaster>("ContainerMaster").trafficContainer = Kit.obj("TrafficContainer").transform;

            // A null keeper makes the template holder a root object, inactive like the others.
            Transform prefabs = Kit.prefabs(null);
            TilesMaster tiles = Kit.add<TilesMaster>("TilesMaster");
            tiles.worldATiles = new List<BaseTile> { tile("WorldARoad", prefabs), tile("WorldABridge", prefabs) };
            tiles.worldBTiles = new List<BaseTile> { tile("WorldBRoad", prefabs), tile("WorldBTunnel", prefabs) };

            // Walls are 1 wide centred at ±10.5, so their inner faces are at ±10; each is 3 high
            // and 1000 long, centred at z 0.
            wall("WallLeft", -10.5f);
            wall("WallRight", 10.5f);
            // Centred at x -5.75 and 8.5 wide, the box spans x -10 to -1.5, covering the two
            // negative lanes, and lies from y -0.75 to -0.25, under the road.
            GameObject opposite = Kit.obj("OppositeLanes", null, new Vector3(-5.75f, -0.5f, 0f));
            opposite.layer = Constants.LAYER_OPP_DIR_NUM;
            Kit.box(opposite, Vector3.zero, new Vector3(8.5f, 0.5f, 1000f));

            TrafficMaster traffic = Kit.add<TrafficMaster>("TrafficMaster");
            // Lanes are 5 apart, all 150 ahead; every lane has a forward spawn point and the two
            // with negative x also a back one.
            foreach (float x in new float[] { -7.5f, -2.5f, 2.5f, 7.5f })
            {
                GameObject lane = Kit.obj("SpawnPoint", traffic.transform, new Vector3(x, 0f, 150f));
                lane.AddComponent<ForwardSpawnPoint>().direction = BaseSpawnPoint.DIRECTION.FORWARD;
                if (x < 0f)
                {
                    lane.AddComponent<BackSpawnPoint>().direction = BaseSpawnPoint.DIRECTION.BACK;
                }
                traffic.spawnPoints.Add(lane.transform);
            }
            traffic.spawnZone = Kit.add<SpawnZone>("SpawnZone", null, new Vector3(0f, 0f, 150f));
            traffic.spawnZone.gameObject.layer = Constants.LAYER_SPAWN_ZONE_NUM;
            // The spawn zone trigger covers the 20-wide road from z 144 to 156.
            Kit.box(traffic.spawnZone.gameObject, new Vector3(0f, 0.75f, 0f), new Vector3(20f, 1.5f, 12f), true);
            // Two thin triggers, 30 behind and 260 ahead, each 2 deep across the full width.
            Kit.box(Kit.add<DisableTrigger>("DisableTriggerBehind", null, new Vector3(0f, 0f, -30f)).gameObject, new Vector3(0f, 0.75f, 0f), new Vector3(20f, 1.5f, 2f), true);
            Kit.box(Kit.add<DisableTrigger>("DisableTriggerAhead", null, new Vector3(0f, 0f, 260f)).gameObject, new Vector3(0f, 0.75f, 0f), new Vector3(20f, 1.5f, 2f), true);

            GameObject cameraTarget = Kit.obj("CameraTarget", null, new Vector3(0f, 1f, 10f));
            SmoothFollow follow = Kit.add<Camera>("MainCamera", null, new Vector3(0f, 6f, 0f)).gameObject.AddComponent<SmoothFollow>();
            // SmoothFollow's fields are set by name through Kit.field: the target is the point 1
            // up and 10 ahead, height damping 2.
            Kit.field(follow, "target", cameraTarget.transform);
            Kit.field(follow, "heightDamping", 2f);
            Camera mirror = Kit.add<Camera>("MirrorCamera", null, new Vector3(0f, 2f, 12f));
            // The mirror camera sits 2 up and 12 ahead and is turned 180° to face back; show
            // prints a camera as mirrored when its projection's m00 is negative.
            mirror.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
            mirror.gameObject.AddComponent<CameraProjection>();

            raceUi(scenes);
        }

        private static BaseTile tile(string name, Transform prefabs)
        {
            RoadTile tile = Kit.add<RoadTile>(name, prefabs);
            tile.gameObject.AddComponent<MeshRenderer>();
            tile.tileConnectionPoint = Kit.obj("ConnectionPoint", tile.transform, new Vector3(0f, 0f, TILE_LENGTH)).transform;
            tile.edgePoint = Kit.obj("EdgePoint", tile.transform, new Vector3(0f, 0f, TILE_LENGTH)).transform;
            return tile;
        }

        private static void wall(string name, float x)
        {
            GameObject wall = Kit.obj(name, null, new Vector3(x, 0f, 0f));
            // The layer is a plain number here, while the tag comes from the constants.
            wall.layer = 9;
            wall.tag = Constants.TAG_WALL;
            Kit.box(wall, new Vector3(0f, 1.5f, 0f), new Vector3(1f, 3f, 1000f));
        }

        private static void raceUi(ScenesMaster scenes)
        {
            Transform canvas = Kit.panel("RaceCanvas").transform;
            // The race canvas gets its own memory master and fps text, as the menu does.
            memoryMaster(canvas);
            UiRaceMaster ui = canvas.gameObject.AddComponent<UiRaceMaster>();

            ui.dashboardPanel = Kit.panel("DashboardPanel", canvas);
            Transform dashboard = ui.dashboardPanel.transform;
            ui.speedText = Kit.text("Speed", dashboard);
            ui.gear = Kit.text("Gear", dashboard);
            ui.totalScoreText = Kit.text("TotalScore", dashboard);
            ui.scoreText = Kit.text("Score", dashboard);
            ui.distanceText = Kit.text("Distance", dashboard);
            ui.distanceScoreText = Kit.text("DistanceScore", dashboard);
            ui.closeOvertakes = Kit.text("CloseOvertakes", dashboard);
            ui.overtakesScore = Kit.text("OvertakesScore", dashboard);
            ui.highSpeedScoreText = Kit.text("HighSpeedScore", dashboard);
            ui.oppositeDirScore = Kit.text("OppositeDirScore", dashboard);
            ui.oppositeDirTime = Kit.text("OppositeDirTime", dashboard);

            ui.controlsPanel = Kit.panel("ControlsPanel", canvas);
            // The input master is a root object that is told which panel holds the controls.
            InputMaster input = Kit.add<InputMaster>("InputMaster");
            input.controlsPanel = ui.controlsPanel.transform;

            // Pause and resume both call setPause; the pause panel starts hidden.
            ui.pauseMenuButton = Kit.button("PauseButton", canvas, ui.setPause).gameObject;
            ui.pauseMenuPanel = Kit.panel("PausePanel", canvas);
            Kit.button("ResumeButton", ui.pauseMenuPanel.transform, ui.setPause);
            ui.pauseMenuPanel.SetActive(false);

            GameObject gameOver = Kit.panel("GameOverPanel", canvas);
            gameOver.SetActive(false);
            ui.gameOverPanel = gameOver;
            // The game-over object carries both GameOverPanel, with the result and reward texts,
            // and GameOverScreen, whose gameOverPanel is that same object.
            GameOverPanel results = gameOver.AddComponent<GameOverPanel>();
            results.totalScoreText = Kit.text("TotalScoreResult", gameOver.transform);
            results.totalDistanceText = Kit.text("DistanceResult", gameOver.transform);
            results.closeOvertakesCount = Kit.text("CloseOvertakesResult", gameOver.transform);
            results.keepAboveText = Kit.text("KeepAboveResult", gameOver.transform);
            results.oppositeDirection = Kit.text("OppositeDirectionResult", gameOver.transform);
            results.totalDistanceRewardText = Kit.text("DistanceReward", gameOver.transform);
            results.closeOvertakesCountRewardText = Kit.text("CloseOvertakesReward", gameOver.transform);
            results.keepAboveRewardText = Kit.text("KeepAboveReward", gameOver.transform);
            results.oppositeDirectionRewardText = Kit.text("OppositeDirectionReward", gameOver.transform);
            results.totalCashRewardText = Kit.text("TotalCashReward", gameOver.transform);

            GameOverScreen screen = gameOver.AddComponent<GameOverScreen>();
            screen.gameOverPanel = gameOver;
            screen.mainMenuButton = Kit.button("MainMenuButton", gameOver.transform, scenes.loadMenuScene);
            screen.garageButton = Kit.button("GarageButton", gameOver.transform, scenes.loadGarageScene);
            screen.restartButton = Kit.button("RestartButton", gameOver.transform, scenes.loadRaceScene);
            // Double cash gets only the click sound, with no wired method.
            screen.doubleCashButton = Kit.button("DoubleCashButton", gameOver.transform);
        }
    }
}
