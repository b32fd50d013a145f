// A plain stand-in for the Unity engine: input set by the host, the screen, random numbers,
// quitting, and PlayerPrefs kept in a text file.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { A, D, S, W, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        /// <summary>Set by the host before each frame.</summary>
        public static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        public static bool mouseHeld;
        public static Vector3 mousePosition;

        internal static bool wasHeld, down, up;

        internal static void BeginFrame()
        {
            down = mouseHeld && !wasHeld;
            up = !mouseHeld && wasHeld;
            wasHeld = mouseHeld;
        }

        internal static void Reset()
        {
            heldKeys.Clear();
            mouseHeld = wasHeld = down = up = false;
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return heldKeys.Contains(key); }
        /// <summary>
        /// Only button 0 is ever reported held, down or up; other buttons always read false, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
    }

    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 600; } }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return min >= max ? min : random.Next(min, max); }
        /// <summary>
        /// This float Range never returns max, since NextDouble stays below 1, while Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (max - min) * (float)random.NextDouble(); }
    }

    public static class Application
    {
        /// <summary>Read by the host, which ends after the frame that asked.</summary>
        public static bool quitRequested;

        public static void Quit() { quitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;
        static bool dirty;

        /// <summary>The save file; set by the host before the first read.</summary>
        public static string file {
            get { return path; }
            set { path = value; values = null; dirty = false; }
        }

        static Dictionary<string, int> Values {
            get {
                if (values == null) {
                    values = new Dictionary<string, int>();
                    if (File.Exists(path)) {
                        foreach (string line in File.ReadAllLines(path)) {
                            string[] kv = line.Split('=');
                            if (kv.Length == 2 && int.TryParse(kv[1], out int v)) {
                                values[kv[0]] = v;
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { Values[key] = value; dirty = true; }
        public static void DeleteAll() { Values.Clear(); dirty = true; }

        public static void Save()
        {
            if (dirty) {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, int> kv in Values) {
                    lines.Add(kv.Key + "=" + kv.Value);
                }
                File.WriteAllLines(path, lines);
                dirty = false;
            }
        }
    }
}
