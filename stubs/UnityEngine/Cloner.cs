// Stand-in for Unity's Instantiate (Unity engine): copies a hierarchy, its components and serialized fields, remapping references inside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldStays)
        {
            var srcGo = original as GameObject ?? (original is Component ? ((Component)original).go : null);
            if (srcGo == null)
            {
                var copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = Copy(srcGo, map);
            foreach (var pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            root.name = srcGo.name + "(Clone)";
            var t = root.transform;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            if (worldStays && parent != null) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
            Player.RefreshTree(root);
            return map[original];
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, selfActive = src.selfActive };
            map[src] = go;
            if (src.transform is RectTransform) go.transform.ToRect();
            var t = go.transform;
            t.lpos = src.transform.lpos; t.lrot = src.transform.lrot; t.lscale = src.transform.lscale;
            map[src.transform] = t;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var n = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                if (c is Behaviour) ((Behaviour)n).enabledRaw = ((Behaviour)c).enabled;
                map[c] = n;
            }
            foreach (var ch in src.transform.children)
            {
                var k = Copy(ch.go, map).transform;
                k.parentT = t;
                t.children.Add(k);
            }
            return go;
        }

        static bool Engine(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

        static bool Stop(Type t) { return t == null || t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Transform) || t == typeof(Object); }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); !Stop(t); t = t.BaseType)
            {
                bool engine = Engine(t);
                foreach (var f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
                    if (!engine && !(f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (!engine && !Serializable(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map, 0));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            return Engine(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null nested object stays null in this stub, unlike Unity, whose serializer gives a
            // null field of a plain serializable class a new default instance on the clone.
            if (v == null || depth > 8) return v;
            var o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : v; }
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            var arr = v as Array;
            if (arr != null && (t.GetElementType().IsPrimitive || t.GetElementType() == typeof(string))) return arr.Clone();
            if (arr != null)
            {
                var n = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) n.SetValue(Remap(arr.GetValue(i), map, depth + 1), i);
                return n;
            }
            var list = v as IList;
            if (list != null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var e in list) n.Add(Remap(e, map, depth + 1));
                return n;
            }
            // A struct comes back as it is in this stub, so an object reference inside a
            // serializable struct still points into the original hierarchy; Unity's Instantiate
            // points such references at the clone.
            if (t.IsValueType || !Serializable(t) || t.Assembly == typeof(object).Assembly) return v;
            var copy = RuntimeHelpers.GetUninitializedObject(t);
            for (var k = t; k != null && k != typeof(object); k = k.BaseType)
                foreach (var f in k.GetFields(Fields))
                    f.SetValue(copy, Remap(f.GetValue(v), map, depth + 1));
            return copy;
        }
    }
}
