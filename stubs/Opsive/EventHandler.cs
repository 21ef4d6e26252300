// Stand-in for the Opsive Third Person Controller: events registered per GameObject and name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Opsive.ThirdPersonController
{
    public static class EventHandler
    {
        private static readonly Dictionary<GameObject, Dictionary<string, List<Delegate>>> table =
            new Dictionary<GameObject, Dictionary<string, List<Delegate>>>(ReferenceEqualityComparer.Instance);

        public static void RegisterEvent(GameObject go, string name, Action handler)
        {
            Handlers(go, name).Add(handler);
        }

        public static void RegisterEvent<T>(GameObject go, string name, Action<T> handler)
        {
            Handlers(go, name).Add(handler);
        }

        public static void UnregisterEvent(GameObject go, string name, Action handler)
        {
            Handlers(go, name).Remove(handler);
        }

        public static void UnregisterEvent<T>(GameObject go, string name, Action<T> handler)
        {
            Handlers(go, name).Remove(handler);
        }

        public static void ExecuteEvent(GameObject go, string name)
        {
            foreach (Delegate handler in Handlers(go, name).ToArray())
            {
                if (handler is Action action)
                {
                    action();
                }
            }
        }

        public static void ExecuteEvent<T>(GameObject go, string name, T arg)
        {
            foreach (Delegate handler in Handlers(go, name).ToArray())
            {
                if (handler is Action<T> action)
                {
                    action(arg);
                }
            }
        }

        private static List<Delegate> Handlers(GameObject go, string name)
        {
            if (!table.TryGetValue(go, out Dictionary<string, List<Delegate>> events))
            {
                events = table[go] = new Dictionary<string, List<Delegate>>();
            }
            if (!events.TryGetValue(name, out List<Delegate> list))
            {
                list = events[name] = new List<Delegate>();
            }
            return list;
        }
    }
}
