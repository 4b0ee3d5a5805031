// Stand-in for the engine's player loop: the host (example/, tests) registers scenes and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool building;

        public static bool isRunning { get; internal set; } = true;

        public static string sceneName { get; internal set; } = "";

        public static void registerScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        internal static bool hasScene(string name)
        {
            return scenes.ContainsKey(name);
        }

        public static void loadFirstScene(string name)
        {
            build(name);
        }

        /// <summary>
        /// One call stands for one player-loop frame: Start for new behaviours, then Update,
        /// coroutine steps, LateUpdate, the trigger check, pending destroys and scene activation.
        /// The frame itself sends only Start, Update and LateUpdate. Its trigger check runs after
        /// LateUpdate, while Unity runs trigger callbacks in the physics step ahead of Update.
        /// </summary>
        public static void frame(float deltaTime)
        {
            Time.advance(deltaTime);
            Input.beginFrame();

            List<MonoBehaviour> toStart;
            while ((toStart = behaviours().Where(b => b.enableCalled && !b.started && b.isActiveAndEnabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour b in toStart)
                {
                    if (!b.started && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        object result = send(b, "Start");
                        if (result is IEnumerator routine)
                        {
                            b.StartCoroutine(routine);
                        }
                    }
                }
            }

            sendToStarted("Update");

            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy))
                {
                    c.done = true;
                }
                if (!c.done && c.lastStepFrame < Time.frameCount && ready(c))
                {
                    step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);

            sendToStarted("LateUpdate");

            Physics.checkTriggers();

            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                destroyNow(obj);
            }

            while (sceneLoads.Count > 0 && sceneLoads[0].allowSceneActivation)
            {
                AsyncOperation load = sceneLoads[0];
                sceneLoads.RemoveAt(0);
                foreach (GameObject go in gameObjects.Where(g => g.transform.parentTransform is null && !g.keptOnLoad).ToList())
                {
                    destroyNow(go);
                }
                build(load.sceneName);
                load.isDone = true;
            }

            Input.endFrame();
        }

        static void sendToStarted(string message)
        {
            foreach (MonoBehaviour b in behaviours().Where(b => b.started).ToList())
            {
                if (b.isActiveAndEnabled)
                {
                    send(b, message);
                }
            }
        }

        public static void reset()
        {
            foreach (GameObject go in gameObjects.Where(g => g.transform.parentTransform is null).ToList())
            {
                destroyNow(go);
            }
            gameObjects.Clear();
            components.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            sceneLoads.Clear();
            Physics.clearTriggers();
            Input.clear();
            Time.timeScale = 1f;
            building = false;
            isRunning = true;
            sceneName = "";
        }

        static void build(string name)
        {
            sceneName = name;
            building = true;
            try
            {
                scenes[name]();
            }
            catch (Exception e)
            {
                printError(e);
            }
            building = false;
            refresh(behaviours().ToList());
        }

        static IEnumerable<MonoBehaviour> behaviours()
        {
            return components.OfType<MonoBehaviour>();
        }

        // ---- messages ----

        internal static void printError(Exception e)
        {
            // Exceptions from messages, coroutines and scene builders are written to standard
            // output with an "Error: " prefix and the frame carries on; Unity reports them in its
            // console log instead.
            Console.Out.WriteLine("Error: " + e);
        }

        internal static object send(MonoBehaviour target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                Type[] parameters = args.Select(a => a is Collider ? typeof(Collider) : a.GetType()).ToArray();
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                printError(e);
                return null;
            }
        }

        // Brings Awake/OnEnable/OnDisable of these behaviours in line with their active/enabled state.
        // While a scene builder runs this waits: the builder's end does it for everything.
        internal static void refresh(IList<MonoBehaviour> list)
        {
            foreach (MonoBehaviour b in list)
            {
                if (!b.destroyed && !b.gameObject.activeInHierarchy)
                {
                    stopCoroutines(b);
                }
            }
            if (building)
            {
                return;
            }
            foreach (MonoBehaviour b in list)
            {
                if (b.enableCalled && !b.isActiveAndEnabled)
                {
                    b.enableCalled = false;
                    send(b, "OnDisable");
                }
            }
            foreach (MonoBehaviour b in list)
            {
                if (!b.awakeCalled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.awakeCalled = true;
                    send(b, "Awake");
                }
            }
            foreach (MonoBehaviour b in list)
            {
                if (!b.enableCalled && b.awakeCalled && b.isActiveAndEnabled)
                {
                    b.enableCalled = true;
                    send(b, "OnEnable");
                }
            }
        }

        internal static void refresh(GameObject root)
        {
            refresh(hierarchy(root).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList());
        }

        static IEnumerable<GameObject> hierarchy(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
            {
                foreach (GameObject go in hierarchy(child.gameObject))
                {
                    yield return go;
                }
            }
        }

        // ---- destroying ----

        internal static void destroyLater(Object obj)
        {
            if (!toDestroy.Contains(obj))
            {
                toDestroy.Add(obj);
            }
        }

        internal static void destroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.destroying)
                {
                    return;
                }
                List<GameObject> all = hierarchy(go).ToList();
                List<MonoBehaviour> list = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                foreach (GameObject g in all)
                {
                    g.destroying = true;
                }
                foreach (MonoBehaviour b in list)
                {
                    stopCoroutines(b);
                    if (b.enableCalled)
                    {
                        b.enableCalled = false;
                        send(b, "OnDisable");
                    }
                }
                foreach (MonoBehaviour b in list.Where(b => b.awakeCalled))
                {
                    send(b, "OnDestroy");
                }
                go.transform.parentTo(null);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    gameObjects.Remove(g);
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                        components.Remove(c);
                        stopCoroutines(c as MonoBehaviour);
                    }
                }
            }
            else if (obj is Component component)
            {
                if (component is Transform)
                {
                    Debug.LogError("Can't destroy Transform component of '" + component.name + "'.");
                    return;
                }
                if (component is MonoBehaviour b)
                {
                    if (b.enableCalled)
                    {
                        b.enableCalled = false;
                        send(b, "OnDisable");
                    }
                    if (b.awakeCalled)
                    {
                        send(b, "OnDestroy");
                    }
                    stopCoroutines(b);
                }
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // ---- coroutines ----

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            step(c);
            return c;
        }

        internal static void stopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner)
                {
                    c.done = true;
                }
            }
        }

        static bool ready(Coroutine c)
        {
            switch (c.waitingFor)
            {
                case WaitForSeconds _:
                    return Time.preciseTime >= c.resumeAt;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine other:
                    return other.done;
                // Any other yielded value resumes on the next frame, including a nested
                // IEnumerator, a CustomYieldInstruction such as WaitUntil, WaitForEndOfFrame and
                // WaitForFixedUpdate. Unity runs a yielded IEnumerator as a nested coroutine and
                // waits for it, and it honours each of those instructions.
                default:
                    return true;
            }
        }

        static void step(Coroutine c)
        {
            c.lastStepFrame = Time.frameCount;
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    foreach (Coroutine waiter in coroutines.Where(w => !w.done && w.waitingFor == c).ToList())
                    {
                        step(waiter);
                    }
                    return;
                }
            }
            catch (Exception e)
            {
                printError(e);
                c.done = true;
                return;
            }
            c.waitingFor = c.routine.Current;
            if (c.waitingFor is WaitForSeconds wait)
            {
                c.resumeAt = Time.preciseTime + wait.seconds;
            }
        }
    }
}
