using System;
using System.IO;
using System.Linq;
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
