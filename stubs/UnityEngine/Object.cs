// Stand-in for the Unity engine, which no registry serves: objects, components and the transform
// hierarchy, with only the members that src/ and the start use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get => ownName; set => ownName = value; }

        public override string ToString() => name;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>Removes a component from its object, or an object with its children from the scene.</summary>
        public static void Destroy(Object o)
        {
            // Destruction takes effect at once: the component leaves its object's list, or the
            // object and its children leave the scene, during the call itself, whereas Unity waits
            // until after the current frame's update loop.
            if (o is Component c) c.gameObject.components.Remove(c);
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform) Destroy(child.gameObject);
                GameObject.all.Remove(g);
            }
            o.destroyed = true;
        }

        /// <summary>The components of type T on active objects.</summary>
        public static T[] FindObjectsOfType<T>() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            Report.Set(this, name + " ", activeSelf ? "shown" : "hidden", value ? "shown" : "hidden");
            activeSelf = value;
            Engine.Awaken(this);
        }

        public bool CompareTag(string other) => tag == other;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>The first active object of that name, else null.</summary>
        public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string other) => gameObject.CompareTag(other);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    /// <summary>Position and rotation relative to the parent; scale is not modelled.</summary>
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);

        /// <summary>Moves the transform under a new parent and keeps its world position and rotation.</summary>
        public void SetParent(Transform newParent)
        {
            var (worldPosition, worldRotation) = (position, rotation);
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            (position, rotation) = (worldPosition, worldRotation);
        }

        /// <summary>A direct child of that name, active or not.</summary>
        public Transform Find(string name) => children.Find(c => c.name == name);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public class HideInInspector : Attribute { }

    public class ScriptableObject : Object { }

    public class Texture2D : Object { }

    public static class Resources
    {
        /// <summary>The file of that path under the output's Resources folder, whatever its extension.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            bool found = Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0;
            // Gives a new Texture2D that carries only the file name, and null for any other T,
            // whereas Unity loads the asset's own contents as the type asked for.
            return found ? new Texture2D { name = Path.GetFileName(path) } as T : null;
        }
    }
}
