// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script base with coroutines and Invoke, driven by Player.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName)
        {
            return Player.StartRoutine(this, (IEnumerator)Player.FindMethod(GetType(), methodName).Invoke(this, null), methodName);
        }
        public void StopCoroutine(IEnumerator routine) { Player.StopRoutines(r => r.owner == this && r.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Player.StopRoutines(r => r == routine); }
        public void StopCoroutine(string methodName) { Player.StopRoutines(r => r.owner == this && r.method == methodName); }

        public void Invoke(string methodName, float time) { Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, at = Time.time + time }); }
    }
}
