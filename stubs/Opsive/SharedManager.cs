// Stand-in for the Opsive Third Person Controller: shared methods/properties bound by name to a GameObject's components.
using System;
using System.Reflection;
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public class SharedMethod<TResult>
    {
        private readonly Func<TResult> method;

        public SharedMethod(Func<TResult> method)
        {
            this.method = method;
        }

        public TResult Invoke()
        {
            return method();
        }
    }

    public class SharedMethod<T1, TResult>
    {
        private readonly Func<T1, TResult> method;

        public SharedMethod(Func<T1, TResult> method)
        {
            this.method = method;
        }

        public TResult Invoke(T1 arg)
        {
            return method(arg);
        }
    }

    public class SharedProperty<T>
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;

        public SharedProperty(Func<T> getter, Action<T> setter)
        {
            this.getter = getter;
            this.setter = setter;
        }

        public T Get()
        {
            return getter();
        }

        // A read-only property has no setter: Set does nothing then.
        public void Set(T value)
        {
            if (setter != null)
            {
                setter(value);
            }
        }
    }

    public static class SharedManager
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Fills every null field m_X of a shared type from the member X of a component on go.
        public static void InitializeSharedFields(GameObject go, object owner)
        {
            Component[] components = go.GetComponents<Component>();
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                {
                    if (!field.Name.StartsWith("m_") || !field.FieldType.IsGenericType || field.GetValue(owner) != null)
                    {
                        continue;
                    }
                    foreach (Component component in components)
                    {
                        object shared = Bind(field.FieldType, component, field.Name.Substring(2));
                        if (shared != null)
                        {
                            field.SetValue(owner, shared);
                            break;
                        }
                    }
                }
            }
        }

        private static object Bind(Type sharedType, object target, string name)
        {
            Type definition = sharedType.GetGenericTypeDefinition();
            Type[] args = sharedType.GetGenericArguments();
            if (definition == typeof(SharedProperty<>))
            {
                PropertyInfo property = target.GetType().GetProperty(name, Members);
                if (property == null || property.PropertyType != args[0] || property.GetGetMethod(true) == null)
                {
                    return null;
                }
                MethodInfo set = property.GetSetMethod(true);
                return Activator.CreateInstance(sharedType,
                    Delegate.CreateDelegate(typeof(Func<>).MakeGenericType(args), target, property.GetGetMethod(true)),
                    set == null ? null : Delegate.CreateDelegate(typeof(Action<>).MakeGenericType(args), target, set));
            }
            Type func;
            Type[] parameters;
            if (definition == typeof(SharedMethod<>))
            {
                func = typeof(Func<>).MakeGenericType(args);
                parameters = Type.EmptyTypes;
            }
            else if (definition == typeof(SharedMethod<,>))
            {
                func = typeof(Func<,>).MakeGenericType(args);
                parameters = new Type[] { args[0] };
            }
            else
            {
                return null;
            }
            MethodInfo method = target.GetType().GetMethod(name, Members, null, parameters, null);
            if (method == null || method.ReturnType != args[args.Length - 1])
            {
                return null;
            }
            return Activator.CreateInstance(sharedType, Delegate.CreateDelegate(func, target, method));
        }
    }
}
