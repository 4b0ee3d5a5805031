// Stand-in for the engine's UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [NonSerialized]
        private List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            _listeners.Add(call);
        }

        // Calls every listener; one that throws is reported as the engine's console does and the rest still run.
        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToArray())
            {
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Console.Out.WriteLine("Error: " + e);
                }
            }
        }
    }
}
