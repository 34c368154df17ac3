// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script base with coroutines, driven by Player.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartRoutine(this, routine); }
        public void StopCoroutine(Coroutine routine) { Player.StopRoutines(r => r == routine); }
        // Stops only coroutines started by name, and none are.
        public void StopCoroutine(string methodName) { }
    }
}
