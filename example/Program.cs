using System;
using UnityEngine;

namespace TrafficRacer.Example
{
    /// <summary>
    /// The start: plays the engine's part. Builds the first scene, then reads one command a line
    /// from standard input and runs frames; the end of input quits.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Host.start(args.Length > 0 ? args[0] : "save");

            string line;
            while (Engine.isRunning && (line = Console.ReadLine()) != null)
            {
                Host.execute(line);
            }

            if (Engine.isRunning)
            {
                Application.Quit();
            }
        }
    }
}
