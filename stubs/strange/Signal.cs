// Stand-in for StrangeIoC signals (strange.extensions.signal.impl): listeners kept in order, once-listeners, safe against changes during Dispatch.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        readonly List<Delegate> listeners = new List<Delegate>();
        readonly List<Delegate> onceListeners = new List<Delegate>();

        protected void Add(Delegate callback, bool once)
        {
            List<Delegate> list = once ? onceListeners : listeners;
            if (callback != null && !list.Contains(callback))
                list.Add(callback);
        }

        protected void Remove(Delegate callback)
        {
            listeners.Remove(callback);
            onceListeners.Remove(callback);
        }

        // The listeners to call now: once-listeners are taken out; one removed by an earlier listener is skipped.
        protected IEnumerable<T> Targets<T>() where T : class
        {
            Delegate[] all = listeners.ToArray();
            Delegate[] once = onceListeners.ToArray();
            onceListeners.Clear();
            foreach (Delegate d in all)
                if (listeners.Contains(d))
                    yield return (T)(object)d;
            foreach (Delegate d in once)
                yield return (T)(object)d;
        }
    }

    public class Signal : BaseSignal
    {
        public void AddListener(Action callback) { Add(callback, false); }
        public void AddOnce(Action callback) { Add(callback, true); }
        public void RemoveListener(Action callback) { Remove(callback); }
        public void Dispatch() { foreach (Action a in Targets<Action>()) a(); }
    }

    public class Signal<T> : BaseSignal
    {
        public void AddListener(Action<T> callback) { Add(callback, false); }
        public void AddOnce(Action<T> callback) { Add(callback, true); }
        public void RemoveListener(Action<T> callback) { Remove(callback); }
        public void Dispatch(T type1) { foreach (Action<T> a in Targets<Action<T>>()) a(type1); }
    }

    public class Signal<T, U> : BaseSignal
    {
        public void AddListener(Action<T, U> callback) { Add(callback, false); }
        public void AddOnce(Action<T, U> callback) { Add(callback, true); }
        public void RemoveListener(Action<T, U> callback) { Remove(callback); }
        public void Dispatch(T type1, U type2) { foreach (Action<T, U> a in Targets<Action<T, U>>()) a(type1, type2); }
    }

    public class Signal<T, U, V> : BaseSignal
    {
        public void AddListener(Action<T, U, V> callback) { Add(callback, false); }
        public void AddOnce(Action<T, U, V> callback) { Add(callback, true); }
        public void RemoveListener(Action<T, U, V> callback) { Remove(callback); }
        public void Dispatch(T type1, U type2, V type3) { foreach (Action<T, U, V> a in Targets<Action<T, U, V>>()) a(type1, type2, type3); }
    }
}
