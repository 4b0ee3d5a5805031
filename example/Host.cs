/*
 * Drives the game from text commands. start points the persistent and asset paths at a save
 * folder, registers the scenes and loads the loading menu; execute then splits each line on spaces
 * and dispatches on its first word. Game time moves only through run, which steps the engine in
 * fixed frames, so wait, key and swipe advance the game while click, press, release and tilt only
 * change state for the frames that follow. The pointer commands call handler components of a named
 * object directly, and show prints a text snapshot of the scene's UI, meshes and cameras.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TrafficRacer.Example
{
    /// <summary>
    /// The host's commands: wait, click, press, release, tilt, key, swipe, show, quit.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Length of every simulated frame in seconds; wait divides by it, so "wait 2" runs 2 /
        /// (1/30) = 60 frames.
        /// </summary>
        public const float FRAME_TIME = 1f / 30f;

        public static void start(string saveFolder)
        {
            Directory.CreateDirectory(saveFolder);
            Application.persistentDataPath = Path.GetFullPath(saveFolder);
            Application.dataPath = Path.Combine(Application.persistentDataPath, "Assets");

            Scenes.register();
            Engine.loadFirstScene(Scenes.LOADING_MENU);
        }

        public static void execute(string line)
        {
            // Empty entries are dropped, so runs of spaces don't shift the arguments and a blank
            // line yields no words.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }

            switch (words[0])
            {
                case "wait":
                    // Seconds become a rounded frame count: 0.1 s gives 3 frames, a missing
                    // argument gives 0, and a negative one gives a count that run's loop never
                    // enters.
                    run(Mathf.RoundToInt(number(words, 1) / FRAME_TIME));
                    break;
                case "click":
                    send<IPointerClickHandler>(words, h => h.OnPointerClick(new PointerEventData()));
                    break;
                case "press":
                    send<IPointerDownHandler>(words, h => h.OnPointerDown(new PointerEventData()));
                    break;
                case "release":
                    send<IPointerUpHandler>(words, h => h.OnPointerUp(new PointerEventData()));
                    break;
                case "tilt":
                    Input.acceleration = new Vector3(number(words, 1), 0f, -1f);
                    break;
                case "key":
                    // Any arguments are ignored: Return is pressed and one frame is run so the
                    // game can read it.
                    Input.pressKey(KeyCode.Return);
                    run(1);
                    break;
                case "swipe":
                    swipe(number(words, 1));
                    break;
                case "show":
                    show();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }

        private static void run(int frames)
        {
            // isRunning is checked before each frame, so a quit during a frame ends the loop
            // early.
            for (int i = 0; i < frames && Engine.isRunning; i++)
            {
                Engine.frame(FRAME_TIME);
            }
        }

        private static float number(string[] words, int index)
        {
            // A missing word gives 0; the invariant culture makes "0.5" parse the same under every
            // locale, and unparsable text throws out of execute.
            return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0f;
        }

        // The Nth (from 1) active object of that name gets the pointer event on each of its handlers.
        private static void send<T>(string[] words, Action<T> handle)
        {
            // The name defaults to empty and the index to 1; Skip treats a count below zero as
            // zero, so an index of 0 or less picks the first match.
            string name = words.Length > 1 ? words[1] : "";
            int n = words.Length > 2 ? int.Parse(words[2]) : 1;

            GameObject target = UnityEngine.Object.FindObjectsOfType<Transform>()
                .Select(t => t.gameObject)
                .Where(g => g.name == name && g.activeInHierarchy)
                .Skip(n - 1)
                .FirstOrDefault();

            if (target == null)
            {
                Console.WriteLine("no active object: " + name);
                return;
            }

            // Each component of type T on the target gets its own call, and each call builds a
            // fresh PointerEventData.
            foreach (T handler in target.GetComponents<T>())
            {
                handle(handler);
            }
        }

        // A drag of the pointer over ten frames, then its release.
        private static void swipe(float dx)
        {
            // Eleven held frames move x in tenths of dx from 400; with dx = 200 the pointer goes
            // 400, 420 … 600 at a fixed y of 300.
            for (int i = 0; i <= 10; i++)
            {
                Input.setMouse(true, new Vector3(400f + dx * i / 10f, 300f, 0f));
                run(1);
            }
            // The release happens at the final position and gets one more frame, twelve frames in
            // all.
            Input.setMouse(false, new Vector3(400f + dx, 300f, 0f));
            run(1);
        }

        private static void show()
        {
            Console.WriteLine("scene: " + Engine.sceneName);

            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                Console.WriteLine(text.name + ": " + text.text.Replace("\n", "\\n") + (text.color == Color.white ? "" : " " + text.color));
            }
            foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            {
                Console.WriteLine("[button] " + button.name + (button.interactable ? "" : " (not interactable)"));
            }
            // Filled images print their fill amount with two decimals; the next loop takes the
            // other images, skipping plain white ones with no sprite.
            foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.type == Image.Type.Filled))
            {
                Console.WriteLine("[fill] " + image.name + " " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.type != Image.Type.Filled && (i.sprite != null || i.color != Color.white)))
            {
                Console.WriteLine("[image] " + image.name + (image.sprite != null ? " " + image.sprite.name : "") + " " + image.color);
            }
            foreach (RectTransform rect in UnityEngine.Object.FindObjectsOfType<RectTransform>().Where(r => r.localEulerAngles.z != 0f))
            {
                Console.WriteLine("[turn] " + rect.name + " " + rect.localEulerAngles.z.ToString("0", CultureInfo.InvariantCulture));
            }
            foreach (MeshRenderer mesh in UnityEngine.Object.FindObjectsOfType<MeshRenderer>())
            {
                Console.WriteLine("[mesh] " + mesh.name + " " + mesh.material.color + " at " + mesh.transform.position + " turned " + mesh.transform.eulerAngles);
            }
            foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>())
            {
                // A negative m00 in the projection matrix means x is flipped, which is printed as
                // mirrored.
                Console.WriteLine("[camera] " + camera.name + " " + camera.transform.position + " " + camera.transform.eulerAngles + (camera.projectionMatrix.m00 < 0f ? " mirrored" : ""));
            }
        }
    }
}
