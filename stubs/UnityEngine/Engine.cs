// Stands in for the Unity engine: the frame loop, scene loading and trigger messages, plainly,
// so that the game's scripts run as they would in the engine. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The objects of the scene that is loaded; a prefab is kept out of it.
        public static readonly List<GameObject> objects = new List<GameObject>();
        // Builds the scene with the given build index: the start's part, as the engine's scenes are.
        public static Action<int> buildScene;
        public static int sceneIndex;
        internal static int nextScene = -1;
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Load(int index)
        {
            objects.Clear();
            sceneIndex = index;
            buildScene(index);
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>())
            {
                Begin(behaviour);
            }
        }

        public static void Frame()
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>())
            {
                Begin(behaviour);
                Call(behaviour, "Update");
            }
            Triggers();
            Time.time += Time.deltaTime;
            if (nextScene >= 0)
            {
                int index = nextScene;
                nextScene = -1;
                Load(index);
            }
        }

        internal static List<T> Components<T>()
        {
            return objects.SelectMany(o => o.components).OfType<T>().ToList();
        }

        private static void Begin(MonoBehaviour behaviour)
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
        }

        private static void Call(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, args);
        }

        // When two colliders begin to overlap, one of them a trigger, the behaviours of each object
        // get OnTriggerEnter with the other's collider.
        private static void Triggers()
        {
            List<Collider> colliders = Components<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Send(a, b);
                            Send(b, a);
                        }
                    }
                }
            }
            touching = now;
        }

        private static void Send(Collider to, Collider other)
        {
            foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>())
            {
                Call(behaviour, "OnTriggerEnter", other);
            }
        }
    }
}
