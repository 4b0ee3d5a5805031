// Stand-in for the engine's coroutine yield types: YieldInstruction, WaitForSeconds, Coroutine, AsyncOperation.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int lastStepFrame;
        internal object waitingFor;
        internal double resumeAt;
    }

    /// <summary>
    /// Unity's AsyncOperation also has progress and priority; this one has only these two.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;

        public bool allowSceneActivation { get; set; } = true;

        public bool isDone { get; internal set; }
    }
}
