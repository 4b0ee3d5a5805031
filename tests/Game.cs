using System;
using System.IO;
using System.Linq;
using Assets.Source.DataControl.GameData;
using Assets.Source.Game.Race;
using Assets.Source.Vehicles.Base;
using TrafficRacer.Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TrafficRacer.Tests
{
    /// <summary>
    /// One run of the example: a fresh engine, a save folder, the output of the commands.
    /// </summary>
    public sealed class Game : IDisposable
    {
        public readonly string save;
        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter console = Console.Out;

        public Game(string save = null)
        {
            Engine.reset();
            Console.SetOut(output);
            this.save = save ?? Directory.CreateTempSubdirectory("racer").FullName;
            Host.start(this.save);
        }

        // Runs the commands; returns what they printed.
        public string run(params string[] commands)
        {
            int start = output.GetStringBuilder().Length;
            foreach (string command in commands)
            {
                Host.execute(command);
            }
            return output.GetStringBuilder().ToString(start, output.GetStringBuilder().Length - start);
        }

        // Loads a scene the way the loading screens do, once loadingMenu (which makes the
        // kept-alive objects) has loaded the menu: its pending load would hold back any other.
        public void enter(string scene)
        {
            if (Engine.sceneName == Scenes.LOADING_MENU)
            {
                run("wait 4.2");
            }
            SceneManager.LoadScene(scene);
            Engine.frame(Host.FRAME_TIME);
            Engine.frame(Host.FRAME_TIME);
        }

        // Reaches the race as a player does: the menu (its clicks first), the garage (its clicks
        // before Play), then the loading screen until the race runs. Traffic spawns from that real
        // speed (1000: none but the cars a test puts).
        public BasePlayerCar race(string[] menu = null, string[] garage = null, float spawnSpeed = 1000f)
        {
            if (Engine.sceneName == Scenes.LOADING_MENU)
            {
                run("wait 4.2");
            }
            run(menu ?? new string[0]);
            GameDataContainer.instance.startSpawnSpeed = spawnSpeed;
            run("click GarageButton", "wait 4.5");
            run(garage ?? new string[0]);
            UnityEngine.Random.InitState(7);
            run("click PlayButton");
            for (int i = 0; i < 150 && Engine.sceneName != "race"; i++)
            {
                Engine.frame(Host.FRAME_TIME);
            }
            Assert.Equal("race", Engine.sceneName);
            frames(2);
            return RaceMaster.instance.playerCarReference;
        }

        public static void frames(int n, Action check = null)
        {
            for (int i = 0; i < n; i++)
            {
                Engine.frame(Host.FRAME_TIME);
                check?.Invoke();
            }
        }

        public static T find<T>(string name = null) where T : Component
        {
            return UnityEngine.Object.FindObjectsOfType<T>().First(c => name == null || c.name == name);
        }

        public void Dispose()
        {
            Engine.reset();
            Console.SetOut(console);
        }
    }
}
