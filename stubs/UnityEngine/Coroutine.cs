// Stand-in for UnityEngine.Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame, AsyncOperation (Unity engine): what a coroutine yields.
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Coroutine waiter;
        internal IEnumerator routine;
        internal bool done, endOfFrame;
        internal Func<bool> ready;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Starts true in this stub; Unity's stays false until the operation finishes.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }
}
