// Stand-in for the Unity engine, not the engine: the objects, components and transforms that the
// scripts use, with only the members they call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;

        // Takes effect at the end of the frame in which it falls due.
        public static void Destroy(Object obj, float t = 0f) => PlayerLoop.destroys.Add((obj, PlayerLoop.time + t));

        /// <summary>
        /// Only root components are shallow-copied; Unity also copies children and repoints
        /// references inside the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            foreach (var component in source.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy as T ?? copy.components[source.components.IndexOf(original as Component)] as T;
        }

        public static T FindObjectOfType<T>() where T : Object => PlayerLoop.Components().OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            PlayerLoop.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Transform is not in components, so GetComponent&lt;Transform&gt;() gives null here;
        /// Unity returns the transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        public Transform parent { get; private set; }

        // A child follows its parent, mirrored on x while the parent is turned about y.
        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.Mirror(localPosition);
            set => localPosition = parent is null ? value : parent.Mirror(value - parent.position);
        }

        public Quaternion rotation => new Quaternion { eulerAngles = eulerAngles };
        /// <summary>
        /// Fixed world up; Unity's up turns with the rotation.
        /// </summary>
        public Vector3 up => Vector3.up;

        public Vector3 right => new Vector3(MathF.Cos(eulerAngles.y * MathF.PI / 180), 0, -MathF.Sin(eulerAngles.y * MathF.PI / 180));

        public void SetParent(Transform parent)
        {
            var world = position;
            this.parent = parent;
            position = world;
        }

        Vector3 Mirror(Vector3 v) => new Vector3(right.x < 0 ? -v.x : v.x, v.y, v.z);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
        // Host side: sets fields by name, as a saved scene does.
        public static void Set(Object target, params (string name, object value)[] fields)
        {
            foreach (var (name, value) in fields)
            {
                var type = target.GetType();
                FieldInfo field;
                while ((field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) == null) type = type.BaseType;
                field.SetValue(target, value);
            }
        }
    }
}
