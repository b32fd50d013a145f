// A plain stand-in for the Unity engine: the frame loop that the host calls, and a reset for tests.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Collider> colliders = new List<Collider>();
        internal static List<(GameObject obj, int frame)> destroys = new List<(GameObject, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static int frameCount { get; private set; }

        /// <summary>Empties the scene and the engine's own state.</summary>
        public static void Reset()
        {
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            destroys.Clear();
            touching.Clear();
            frameCount = 0;
            Input.Reset();
            Application.quitRequested = false;
        }

        /// <summary>One frame: Start, Update, triggers, then the destroys that are due.</summary>
        public static void RunFrame()
        {
            Input.BeginFrame();
            bool more = true;
            while (more) {
                more = false;
                foreach (MonoBehaviour b in behaviours.ToArray()) {
                    if (!b.started && b.gameObject.activeInHierarchy) {
                        b.started = true;
                        more = true;
                        Send(b, "Start", null);
                    }
                }
            }
            foreach (MonoBehaviour b in behaviours.ToArray()) {
                if (b.started && b.gameObject.activeInHierarchy) {
                    Send(b, "Update", null);
                }
            }
            Triggers();
            foreach ((GameObject obj, int frame) d in destroys.ToArray()) {
                if (d.frame <= frameCount) {
                    destroys.Remove(d);
                    Remove(d.obj);
                }
            }
            // Prefs are written to disk at the end of every frame here, unlike Unity, which writes
            // them on PlayerPrefs.Save or on quit.
            PlayerPrefs.Save();
            frameCount++;
        }

        static void Triggers()
        {
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            Collider[] all = colliders.ToArray();
            for (int i = 0; i < all.Length; i++) {
                for (int j = i + 1; j < all.Length; j++) {
                    Collider a = all[i], b = all[j];
                    if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) {
                        continue;
                    }
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    float dx = pa.x - pb.x, dz = pa.z - pb.z;
                    if (Math.Sqrt(dx * dx + dz * dz) < a.radius + b.radius) {
                        now.Add((a, b));
                        // Only OnTriggerEnter and OnTriggerStay are ever sent here, never
                        // OnTriggerExit, and no Rigidbody is needed, unlike Unity; contact is a
                        // circle test on x and z alone.
                        string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                        SendAll(a.gameObject, message, b);
                        SendAll(b.gameObject, message, a);
                    }
                }
            }
            touching = now;
        }

        static void SendAll(GameObject g, string message, Collider other)
        {
            foreach (Component c in g.components.ToArray()) {
                if (c is MonoBehaviour b && b.started) {
                    Send(b, message, other);
                }
            }
        }

        static void Send(MonoBehaviour b, string message, Collider other)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m)) {
                m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, message)] = m;
            }
            if (m == null) {
                return;
            }
            try {
                m.Invoke(b, other == null ? null : new object[] { other });
            } catch (TargetInvocationException e) {
                // As in Unity's console: the exception is printed and the frame goes on.
                Exception inner = e.InnerException;
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message + " (" + type.Name + "." + message + ")");
            }
        }

        static void Remove(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToArray()) {
                Remove(child.gameObject);
            }
            g.destroyed = true;
            g.transform.parent = null;
            objects.Remove(g);
            foreach (Component c in g.components) {
                if (c is MonoBehaviour b) {
                    behaviours.Remove(b);
                }
                if (c is Collider col) {
                    colliders.Remove(col);
                }
            }
        }
    }
}
