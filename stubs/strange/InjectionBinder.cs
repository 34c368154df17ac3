// Stand-in for StrangeIoC's injection binder (strange.extensions.injector): type bindings, singletons, [Inject] property/field filling.
using System;
using System.Collections.Generic;
using System.Reflection;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class InjectAttribute : Attribute
{
}

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder
    {
    }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinder
    {
        public static InjectionBinder Current { get; set; }

        readonly Dictionary<Type, Type> bindings = new Dictionary<Type, Type>();
        readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public void Bind<TKey, TValue>() where TValue : TKey
        {
            bindings[typeof(TKey)] = typeof(TValue);
            bindings[typeof(TValue)] = typeof(TValue);
            instances.Remove(typeof(TKey));
        }

        public void BindInstance<T>(T value)
        {
            instances[typeof(T)] = value;
        }

        public T GetInstance<T>()
        {
            object o = GetInstance(typeof(T));
            return o == null ? default(T) : (T)o;
        }

        /// <summary>
        /// Every resolved type is created once and then reused, and unbound concrete types are
        /// built on demand; StrangeIoC makes a new instance per request unless the binding is a
        /// singleton, and throws for unbound types.
        /// </summary>
        public object GetInstance(Type t)
        {
            object o;
            if (instances.TryGetValue(t, out o))
                return o;
            Type concrete;
            if (!bindings.TryGetValue(t, out concrete))
            {
                if (t.IsAbstract || t.IsInterface || t.ContainsGenericParameters || typeof(UnityEngine.Object).IsAssignableFrom(t) || t.GetConstructor(Type.EmptyTypes) == null)
                    return null;
                concrete = t;
            }
            if (!instances.TryGetValue(concrete, out o))
            {
                o = Activator.CreateInstance(concrete);
                instances[concrete] = o;
                Inject(o);
            }
            instances[t] = o;
            return o;
        }

        public void Inject(object target)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = target.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (PropertyInfo p in type.GetProperties(flags))
                {
                    if (p.CanWrite && p.IsDefined(typeof(InjectAttribute), true))
                    {
                        object value = GetInstance(p.PropertyType);
                        if (value != null)
                            p.SetValue(target, value, null);
                    }
                }
                foreach (FieldInfo f in type.GetFields(flags))
                {
                    if (f.IsDefined(typeof(InjectAttribute), true))
                    {
                        object value = GetInstance(f.FieldType);
                        if (value != null)
                            f.SetValue(target, value);
                    }
                }
            }
        }
    }
}
