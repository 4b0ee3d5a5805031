// Stand-in for the engine's Component, Behaviour and MonoBehaviour (scripts and their coroutines).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        /// <summary>
        /// Only a getter here, whereas Unity's Component.tag can also be set.
        /// </summary>
        public string tag
        {
            get { return gameObject.tag; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag != value)
                {
                    enabledFlag = value;
                    if (this is MonoBehaviour behaviour)
                    {
                        Engine.refresh(new[] { behaviour });
                    }
                }
            }
        }

        /// <summary>
        /// This is internal here, whereas Unity exposes isActiveAndEnabled publicly.
        /// </summary>
        internal bool isActiveAndEnabled
        {
            get { return enabledFlag && !destroyed && gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakeCalled;
        internal bool enableCalled;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.startCoroutine(this, routine);
        }
    }
}
