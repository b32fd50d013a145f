// A plain stand-in for the Unity engine: objects, components, behaviours, cloning and destroying.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned here; any other Object fails this cast, while
            // Unity's Instantiate also clones components.
            Transform t = ((GameObject)(Object)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = Clone((GameObject)(Object)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return (T)(Object)clone;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj is GameObject g) {
                // Unlike Unity, components are ignored, and the delay becomes a frame number at 60
                // frames per second rather than real time.
                Engine.destroys.Add((g, Engine.frameCount + (int)Math.Round(t * 60f)));
            }
        }

        /// <summary>Every live object that carries a T, in creation order.</summary>
        public static List<T> FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Engine.objects) {
                // Each object adds at most its first T, into a List, whereas Unity returns an
                // array of every matching component.
                if (g.activeInHierarchy && g.GetComponent<T>() != null) {
                    found.Add(g.GetComponent<T>());
                }
            }
            return found;
        }

        // Clones the whole hierarchy: new script instances get the original's public fields, with
        // references into the hierarchy pointed at their clones.
        static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<(Component from, Component to)> scripts = new List<(Component, Component)>();
            GameObject root = CloneObject(original, null, map, scripts);
            root.name = original.name + "(Clone)";
            foreach ((Component from, Component to) in scripts) {
                // Only public instance fields are copied; private serialized fields, which Unity
                // also copies, stay as the constructor leaves them.
                foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
            return root;
        }

        static GameObject CloneObject(GameObject original, Transform parent, Dictionary<object, object> map, List<(Component, Component)> scripts)
        {
            GameObject g = new GameObject(original.name, original.transform.GetType());
            g.tag = original.tag;
            g.activeSelf = original.activeSelf;
            original.transform.CopyTo(g.transform);
            g.transform.parent = parent;
            map[original] = g;
            map[original.transform] = g.transform;
            foreach (Component c in original.components) {
                if (c is Transform) {
                    continue;
                }
                Component copy = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : c.CloneEngine();
                if (c is MonoBehaviour) {
                    scripts.Add((c, copy));
                }
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform.children) {
                CloneObject(child.gameObject, g.transform, map, scripts);
            }
            return g;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Array a && a.Rank == 1) {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value != null && map.TryGetValue(value, out object mapped)) {
                return mapped;
            }
            return value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, typeof(Transform)) { }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            Attach((Component)Activator.CreateInstance(transformType, true));
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } internal set { active = value; } }

        public bool activeInHierarchy {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) { active = value; }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) {
                if (c is T t) {
                    return t;
                }
            }
            return null;
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform t) {
                // A UI object's transform becomes a RectTransform, keeping its place.
                transform.CopyTo(t);
                t.parent = transform.parent;
                foreach (Transform child in new List<Transform>(transform.children)) {
                    child.parent = t;
                }
                transform.parent = null;
                components.Remove(transform);
            }
            Attach(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t) {
                transform = t;
            }
            if (c is MonoBehaviour b) {
                Engine.behaviours.Add(b);
            }
            if (c is Collider col) {
                Engine.colliders.Add(col);
            }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.objects) {
                if (g.name == name && g.activeInHierarchy) {
                    return g;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        internal virtual Component CloneEngine() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Console.WriteLine(message); }
    }
}
