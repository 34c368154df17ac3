// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script base with coroutines and Invoke, driven by Player.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; }

        public Coroutine StartCoroutine(IEnumerator routine) { return Player.StartRoutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Player.FindMethod(GetType(), methodName, true);
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return Player.StartRoutine(this, e, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { Player.StopRoutines(r => r.owner == this && r.routine == routine); }
        public void StopCoroutine(Coroutine routine) { Player.StopRoutines(r => r == routine); }
        public void StopCoroutine(string methodName) { Player.StopRoutines(r => r.owner == this && r.method == methodName); }
        public void StopAllCoroutines() { Player.StopRoutines(r => r.owner == this); }

        public void Invoke(string methodName, float time) { Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, at = Time.time + time, rate = -1f }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate }); }
        public void CancelInvoke() { Player.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Player.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking() { return Player.invokes.Any(i => i.owner == this); }
        public bool IsInvoking(string methodName) { return Player.invokes.Any(i => i.owner == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }
}
