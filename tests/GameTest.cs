using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset scene, a save file of its own and the scripts' statics as a fresh
/// start has them; it then plays through Scene and the host's commands as the program does.
/// </summary>
public abstract class GameTest : IDisposable
{
    // The scripts' statics as the first test found them, before any game code ran.
    static Dictionary<FieldInfo, object> fresh;

    protected GameTest()
    {
        Reset();
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    }

    static void Reset()
    {
        Engine.Reset();
        if (fresh == null) {
            fresh = new Dictionary<FieldInfo, object>();
            foreach (Type type in typeof(systemScript).Assembly.GetTypes()) {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
                    if (type.IsSubclassOf(typeof(MonoBehaviour)) && !f.IsLiteral) {
                        fresh[f] = f.GetValue(null);
                    }
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> f in fresh) {
            f.Key.SetValue(null, f.Value is Array a ? a.Clone() : f.Value);
        }
    }

    public void Dispose()
    {
        File.Delete(PlayerPrefs.file);
    }

    protected static void Start()
    {
        Scene.Build();
        Engine.RunFrame();
    }

    /// <summary>A second start of the program, from the same save file.</summary>
    protected static void Restart()
    {
        PlayerPrefs.Save();
        Reset();
        PlayerPrefs.file = PlayerPrefs.file;
        Start();
    }

    /// <summary>Starts from a save: the first colours unlocked, the story step, the map and tile.</summary>
    protected static void Continue(int story, int map, int x, int z, int colours, int paintLevel = 2, int maxCost = 50)
    {
        for (int i = 0; i < 8; i++) {
            PlayerPrefs.SetInt("usableColor" + i, i < colours ? 1 : 0);
            PlayerPrefs.SetInt("colorExist" + i, i < colours ? 1 : 0);
        }
        PlayerPrefs.SetInt("story", story);
        PlayerPrefs.SetInt("maxCost", maxCost);
        PlayerPrefs.SetInt("mapNum", map);
        PlayerPrefs.SetInt("paintLevel", paintLevel);
        PlayerPrefs.SetInt("n10", x);
        PlayerPrefs.SetInt("n1", z);
        PlayerPrefs.Save();
        Start();
    }

    protected static string Do(string command)
    {
        return Program.Do(command);
    }

    protected static systemScript Sys { get { return GameObject.Find("system").GetComponent<systemScript>(); } }
    protected static GameObject Player { get { return GameObject.Find("Player"); } }
    protected static cameraBaseScript Cam { get { return Player.GetComponent<cameraBaseScript>(); } }
    protected static Flags Events { get { return GameObject.Find("texts").GetComponent<Flags>(); } }
    protected static string EventText { get { return Events.texts.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().text; } }
    protected static (int, int) TileOf(GameObject g) { return ((int)(g.transform.position.x + 0.5f), (int)(g.transform.position.z + 0.5f)); }
    /// <summary>Writes a tile's three layer slots, "-" an empty one.</summary>
    protected static void SetLayers(tileScript t, string layers)
    {
        for (int i = 0; i < 3; i++) {
            t.getTypes()[i + 1] = layers[i] == '-' ? -1 : layers[i] - '0';
        }
    }

    /// <summary>A plain tile of map 56 (started at story 1 when it is not yet) set anew to a base element, level and layers.</summary>
    protected static tileScript Prepared(int baseType, int level, string layers, int x = 2)
    {
        if (GameObject.Find("system") == null) {
            Continue(1, 56, 10, 10, 8);
        }
        tileScript t = Tile(x, 2);
        t.Start();
        t.setLevel(level);
        t.setType(baseType);
        SetLayers(t, layers);
        return t;
    }

    protected static tileScript Tile(int x, int z) { return systemScript.tiles[x, z].GetComponent<tileScript>(); }
}
