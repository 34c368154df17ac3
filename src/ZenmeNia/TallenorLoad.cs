/*
 * Loads prefabs from Resources and instantiates them under a parent, with helpers that fall back
 * to an empty GameObject when no prefab of a name exists and that fetch or add a component on the
 * result. The string overloads resolve the prefab and then go through the GameObject overload,
 * which is where the TransStayOption reset is applied; the component overloads build on
 * InstantiateOrCreate and GetOrAddComponent.
 */
using UnityEngine;

namespace ZenmeNia
{
    public static class TallenorLoad
    {
        /// <summary>
        /// Non resets the copy's local position, rotation and scale under the parent; Local keeps
        /// the prefab's own local values.
        /// </summary>
        public enum TransStayOption
        {
            Non,
            Local,
        }

        public static GameObject Instantiate(string resourceName, Transform parent, TransStayOption option)
        {
            GameObject prefab = Resources.Load<GameObject>(resourceName);
            if (prefab == null)
            {
                Debug.LogError("TallenorLoad: no prefab " + resourceName);
                return null;
            }
            return Instantiate(prefab, parent, option);
        }

        public static GameObject Instantiate(GameObject prefab, Transform parent, TransStayOption option)
        {
            // With worldPositionStays false the copy keeps the prefab's local values relative to
            // the parent, which is what Local leaves in place; Non then overwrites them.
            GameObject obj = Object.Instantiate(prefab, parent, false);
            if (option == TransStayOption.Non)
            {
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localRotation = Quaternion.identity;
                obj.transform.localScale = Vector3.one;
            }
            return obj;
        }

        /// <summary>
        /// Without a prefab of that name an empty GameObject of the name is made under the parent.
        /// </summary>
        public static GameObject InstantiateOrCreate(string name, Transform parent, TransStayOption option = TransStayOption.Non)
        {
            GameObject prefab = Resources.Load<GameObject>(name);
            if (prefab != null)
            {
                return Instantiate(prefab, parent, option);
            }
            // A new GameObject starts at zero position, identity rotation and unit scale, and
            // SetParent with false keeps these as its local values, so the result matches Non
            // whatever the option.
            GameObject obj = new GameObject(name);
            obj.transform.SetParent(parent, false);
            return obj;
        }

        public static T InstantiateOrCreate<T>(string name, Transform parent, TransStayOption option = TransStayOption.Non) where T : Component
        {
            return GetOrAddComponent<T>(InstantiateOrCreate(name, parent, option).transform);
        }

        public static T InstantiateOrCreate<T>(GameObject prefab, Transform parent, TransStayOption option) where T : Component
        {
            if (prefab == null)
            {
                // A null prefab falls back to a Resources prefab named after the component type (T
                // = Camera looks up "Camera"), or else an empty object of that name.
                return InstantiateOrCreate<T>(typeof(T).Name, parent, option);
            }
            return GetOrAddComponent<T>(Instantiate(prefab, parent, option).transform);
        }

        public static T InstantiateOrCreateInChildren<T>(string name, Transform parent, TransStayOption option, bool includeInactive) where T : Component
        {
            GameObject obj = InstantiateOrCreate(name, parent, option);
            // The component may sit on a child of the prefab; it is added to the root only when
            // none is found, counting inactive children if includeInactive.
            T component = obj.GetComponentInChildren<T>(includeInactive);
            return component != null ? component : obj.AddComponent<T>();
        }

        public static T GetOrAddComponent<T>(Component target) where T : Component
        {
            T component = target.GetComponent<T>();
            return component != null ? component : target.gameObject.AddComponent<T>();
        }
    }
}
