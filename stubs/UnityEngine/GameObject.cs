// Stand-in for UnityEngine.GameObject (Unity engine): holds components and a transform, active state, Find by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, keptOnLoad, selfActive = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            all.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!selfActive || destroyed) return false;
                var p = transform.parentT;
                return p == null ? !isAsset : p.go.activeInHierarchy;
            }
        }
        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            Player.RefreshTree(this);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            var b = c as Behaviour;
            if (b != null) { b.live = true; Player.behaviours.Add(b); }
            return c;
        }

        public Component AddComponent(Type type)
        {
            // Only the first type named by each RequireComponent is added here; Unity also adds
            // the second and third.
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
                return type == typeof(RectTransform) ? transform.ToRect() : transform;
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (c is Behaviour) Player.Refresh((Behaviour)c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        IEnumerable<Component> Below(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in components) yield return c;
            foreach (var ch in transform.children.ToArray())
                foreach (var c in ch.go.Below(includeInactive)) yield return c;
        }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return Below(includeInactive).OfType<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Below(includeInactive).OfType<T>().ToArray(); }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parentT)
                if (t.go.activeInHierarchy)
                    foreach (var c in t.go.components) if (c is T) return (T)(object)c;
            return default(T);
        }

        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            bool rooted = name.StartsWith("/");
            var segs = parts.Where(s => s.Length > 0).ToArray();
            foreach (var go in all.ToArray())
            {
                if (!go.activeInHierarchy || go.name != segs[segs.Length - 1]) continue;
                var t = go.transform;
                int i = segs.Length - 2;
                for (; i >= 0; i--) { t = t.parentT; if (t == null || t.name != segs[i]) break; }
                if (i < 0 && (!rooted || t.parentT == null)) return go;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array here; Unity throws instead.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return all.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
    }
}
