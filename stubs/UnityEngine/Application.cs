// Stand-in for the engine's Application: quitting, data folders, and the screenshot (a blank 1x1 PNG
// stands in for the renderer's picture).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        static readonly byte[] blankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgYGAAAAAEAAH2FzhVAAAAAElFTkSuQmCC");

        public static string dataPath { get; set; } = Directory.GetCurrentDirectory();

        public static string persistentDataPath { get; set; } = Directory.GetCurrentDirectory();

        public static void Quit()
        {
            if (!Engine.isRunning)
            {
                return;
            }
            foreach (MonoBehaviour b in Engine.components.OfType<MonoBehaviour>().Where(b => b.awakeCalled).ToList())
            {
                if (!b.destroyed)
                {
                    Engine.send(b, "OnApplicationQuit");
                }
            }
            Engine.isRunning = false;
        }

        /// <summary>
        /// This writes the fixed blankPng bytes and ignores superSize, whereas Unity saves the
        /// rendered frame.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, blankPng);
        }
    }
}
