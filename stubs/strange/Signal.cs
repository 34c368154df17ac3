// Stand-in for StrangeIoC signals (strange.extensions.signal.impl): listeners kept in order, safe against changes during Dispatch.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        readonly List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate callback)
        {
            if (callback != null && !listeners.Contains(callback))
                listeners.Add(callback);
        }

        protected void Remove(Delegate callback)
        {
            listeners.Remove(callback);
        }

        // The listeners to call now; one removed by an earlier listener is skipped.
        protected IEnumerable<T> Targets<T>() where T : class
        {
            foreach (Delegate d in listeners.ToArray())
                if (listeners.Contains(d))
                    yield return (T)(object)d;
        }
    }

    /// <summary>
    /// Listeners here can only be added to stay until removed; StrangeIoC's Signal also offers
    /// AddOnce, which this stub lacks.
    /// </summary>
    public class Signal : BaseSignal
    {
        public void AddListener(Action callback) { Add(callback); }
        public void RemoveListener(Action callback) { Remove(callback); }
        public void Dispatch() { foreach (Action a in Targets<Action>()) a(); }
    }

    public class Signal<T> : BaseSignal
    {
        public void AddListener(Action<T> callback) { Add(callback); }
        public void RemoveListener(Action<T> callback) { Remove(callback); }
        public void Dispatch(T type1) { foreach (Action<T> a in Targets<Action<T>>()) a(type1); }
    }

    public class Signal<T, U> : BaseSignal
    {
        public void AddListener(Action<T, U> callback) { Add(callback); }
        public void RemoveListener(Action<T, U> callback) { Remove(callback); }
        public void Dispatch(T type1, U type2) { foreach (Action<T, U> a in Targets<Action<T, U>>()) a(type1, type2); }
    }
}
