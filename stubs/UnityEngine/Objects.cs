// Stands in for the Unity engine: game objects and their components, with box colliders and a
// character controller that falls onto solid ground, and nothing more of the engine's physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void Destroy(GameObject obj)
        {
            // The object leaves the scene at once; Unity destroys it only after the current update
            // loop.
            Engine.objects.Remove(obj);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            Engine.objects.Add(copy);
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public Vector3 forward
        {
            get
            {
                Vector3 angles = rotation.eulerAngles * (MathF.PI / 180);
                return new Vector3(MathF.Sin(angles.y) * MathF.Cos(angles.x), -MathF.Sin(angles.x),
                    MathF.Cos(angles.y) * MathF.Cos(angles.x));
            }
        }

        public void Rotate(Vector3 eulers)
        {
            rotation.eulerAngles += eulers;
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float flat = MathF.Sqrt(d.x * d.x + d.z * d.z);
            rotation = Quaternion.Euler(-MathF.Atan2(d.y, flat) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0);
        }
    }

    // A box of the given size around its object's position; it does not turn with the object.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        // Overlapping across the ground alone, where vertical is false.
        internal bool Overlaps(Collider other, bool vertical = true)
        {
            Vector3 d = transform.position - other.transform.position;
            Vector3 reach = (size + other.size) * 0.5f;
            return MathF.Abs(d.x) < reach.x && MathF.Abs(d.z) < reach.z && (!vertical || MathF.Abs(d.y) < reach.y);
        }
    }

    public class CharacterController : Collider
    {
        private const float Gravity = 9.81f;
        private float fallSpeed;

        public void Move(Vector3 motion)
        {
            // The motion is applied with no collision check, unlike Unity, whose Move stops at
            // colliders.
            transform.position += motion;
        }

        // Moves at the given speed and falls, landing on the top of a solid collider below.
        public void SimpleMove(Vector3 speed)
        {
            fallSpeed += Gravity * Time.deltaTime;
            float bottom = transform.position.y - size.y / 2;
            Move(new Vector3(speed.x, -fallSpeed, speed.z) * Time.deltaTime);
            foreach (Collider ground in Engine.Components<Collider>())
            {
                float top = ground.transform.position.y + ground.size.y / 2;
                if (!ground.isTrigger && ground != this && Overlaps(ground, false) && top <= bottom
                    && top > transform.position.y - size.y / 2)
                {
                    transform.position.y = top + size.y / 2;
                    fallSpeed = 0;
                }
            }
        }
    }
}
