/*
 * Drives the game from a text script: Main sets the save file, builds the scene and runs one
 * frame, then handles one command per input line until a quit. Each command writes the static
 * Input fields (held keys, mouse state and position) and then calls Frames, which advances
 * Engine.RunFrame one frame at a time, so input changes only between whole frames. Run dispatches
 * on the command word, Do turns bad usage into a usage line, and Show reads the live objects,
 * found by the names Scene.Build gives them, into a status header and a character map.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scene, runs frames on the input commands read from standard
/// input, and prints the screen as text. The first argument names the save file.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0) {
            // Setting the file also drops any values already loaded, so it must come before
            // Scene.Build and the first frame for the first read of a saved value to use this
            // file.
            PlayerPrefs.file = args[0];
        }
        Scene.Build();
        // One frame before any command runs every active script's Start and a first Update, so the
        // first "show" sees a started scene.
        Engine.RunFrame();
        string line;
        // The loop also ends once a script has called Application.Quit or standard input runs out.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
            // Blank lines and lines starting with # are skipped without an echo, so a command file
            // can carry comments.
            if (line.Trim() != "" && !line.Trim().StartsWith("#")) {
                Console.WriteLine("> " + line.Trim());
                Console.Write(Do(line));
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>Runs one input command and returns what it prints.</summary>
    public static string Do(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument raises IndexOutOfRangeException, a non-number FormatException, and an
        // unknown key name or command ArgumentException; all three give the usage line, and any
        // other exception goes on to the caller.
        try {
            return Run(w);
        } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
            return "usage: wait N | hold KEY N | click X Y | drag DX N | press NAME | show | quit\n";
        }
    }

    static string Run(string[] w)
    {
        // Every command but "show" and a failed "press" returns an empty string, so its effects
        // appear only through a later "show".
        switch (w[0]) {
            case "wait":
                Frames(int.Parse(w[1]));
                break;
            case "hold":
                // The key is held for exactly N frames; Clear then releases every held key, not
                // only this one.
                Input.heldKeys.Add(Enum.Parse<KeyCode>(w[1]));
                Frames(int.Parse(w[2]));
                Input.heldKeys.Clear();
                break;
            case "click":
                // The button is down for one frame and up for the next, so Input.BeginFrame
                // reports a press on the first frame and a release on the second, both at (X, Y).
                Input.mousePosition = new Vector3(int.Parse(w[1]), int.Parse(w[2]), 0);
                Input.mouseHeld = true;
                Frames(1);
                Input.mouseHeld = false;
                Frames(1);
                break;
            case "drag":
                int dx = int.Parse(w[1]), n = int.Parse(w[2]);
                // Press at the screen centre (400, 300), move along x in N equal steps of one
                // frame each, then release at the end point; e.g. "drag 100 4" passes x = 425,
                // 450, 475 and 500. With N of zero or less the loop is skipped and the release is
                // at the centre.
                Input.mousePosition = new Vector3(400, 300, 0);
                Input.mouseHeld = true;
                Frames(1);
                for (int i = 1; i <= n; i++) {
                    // The product dx * i is an integer but the division is in float, so steps are
                    // not truncated: "drag 10 3" gives 403.33, 406.67 and 410.
                    Input.mousePosition = new Vector3(400 + dx * i / (float)n, 300, 0);
                    Frames(1);
                }
                Input.mouseHeld = false;
                Frames(1);
                break;
            case "press":
                GameObject g = GameObject.Find(w[1]);
                // The button's onClick is invoked directly, with no mouse input, and one frame
                // then runs so that scripts react in their Update.
                if (g == null || g.GetComponent<Button>() == null) {
                    return w[1] + " is not on screen\n";
                }
                g.GetComponent<Button>().onClick.Invoke();
                Frames(1);
                break;
            case "show":
                return Show();
            default:
                throw new ArgumentException(w[0]);
        }
        return "";
    }

    static void Frames(int n)
    {
        // Stops early once a script asks to quit, so no frame runs after the one that asked.
        for (int i = 0; i < n && !Application.quitRequested; i++) {
            Engine.RunFrame();
        }
    }

    /// <summary>The screen as text.</summary>
    static string Show()
    {
        // "system" and "texts" are the names Scene.Build gives the objects that carry these
        // scripts.
        systemScript sys = GameObject.Find("system").GetComponent<systemScript>();
        GameObject player = sys.player;
        cameraBaseScript cam = player.GetComponent<cameraBaseScript>();
        Flags flags = GameObject.Find("texts").GetComponent<Flags>();
        // Adding 0.5 before the cast rounds a non-negative position to the nearest tile, e.g. 9.6
        // gives 10 and 9.4 gives 9; Mark uses the same rule.
        int px = (int)(player.transform.position.x + 0.5f), pz = (int)(player.transform.position.z + 0.5f);
        StringBuilder s = new StringBuilder();
        // hp is the hp bar's width rounded, which Scene.Build starts at 200.
        s.AppendLine("map " + systemScript.mapNum + "  story " + Flags.story
            + "  hp " + Math.Round(cam.hpBar.GetComponent<RectTransform>().sizeDelta.x)
            + "  cost " + sys.costText.GetComponent<Text>().text + "  page " + sys.paintPageText.GetComponent<Text>().text
            + "  at (" + px + ", " + pz + ")");
        if (flags.texts.activeInHierarchy) {
            s.AppendLine("text: " + flags.texts.transform.FindChild("Text").GetComponent<Text>().text);
        }
        string views = "";
        foreach (GameObject v in new[] { sys.paintWindow, cam.gameOverView, cam.titleView }) {
            if (v.activeInHierarchy) {
                views += " " + v.name;
            }
        }
        if (views != "") {
            s.AppendLine("on screen:" + views);
        }
        string layers = "";
        // The null check lets show work before the layer objects exist; an asterisk marks the
        // selected layer only while its frame is visible, and each number is that layer's bar
        // width.
        for (int i = 0; sys.layers != null && i < 7; i++) {
            if (sys.layers[i].activeInHierarchy) {
                bool selected = sys.selectedLayer == i && sys.selectedFrame.activeSelf;
                layers += "  layer" + i + (selected ? "*" : "") + " " + Math.Round(sys.layerBars[i].GetComponent<RectTransform>().sizeDelta.x);
            }
        }
        if (layers != "") {
            s.AppendLine("layers:" + layers);
        }
        if (sys.paintWindow.activeInHierarchy) {
            // The 7 by 7 paint grid prints its top row (j = 6) first; an active tile shows the
            // palette index of its colour, an inactive one a dash.
            for (int j = 6; j >= 0; j--) {
                for (int i = 0; i < 7; i++) {
                    s.Append(sys.paintTiles[i, j].activeInHierarchy ? ColourDigit(sys, sys.paintTiles[i, j].GetComponent<Image>().color) : '-');
                }
                s.AppendLine();
            }
        }
        char[,] map = new char[systemScript.mapX, systemScript.mapZ];
        for (int x = 0; x < systemScript.mapX; x++) {
            for (int z = 0; z < systemScript.mapZ; z++) {
                GameObject t = systemScript.tiles[x, z];
                int type = t.GetComponent<tileScript>().getTileType();
                // Checks go in order: an active layer panel gives +, an inactive tile #, a
                // negative tile type a dot, otherwise the type as a digit.
                map[x, z] = t.transform.FindChild("layerPannel").gameObject.activeInHierarchy ? '+' : !t.activeInHierarchy ? '#' : type < 0 ? '.' : (char)('0' + type);
            }
        }
        // Marks are drawn in this order, so an enemy covers an attack on the same tile and the
        // player covers both.
        foreach (enemyAttackScript a in UnityEngine.Object.FindObjectsOfType<enemyAttackScript>()) {
            Mark(map, a.transform.position, '*');
        }
        foreach (enemyScript e in UnityEngine.Object.FindObjectsOfType<enemyScript>()) {
            Mark(map, e.transform.position, 'E');
        }
        Mark(map, player.transform.position, 'P');
        // Rows are printed from the highest z down, so +z is up and x runs left to right.
        for (int z = systemScript.mapZ - 1; z >= 0; z--) {
            for (int x = 0; x < systemScript.mapX; x++) {
                s.Append(map[x, z]);
            }
            s.AppendLine();
        }
        return s.ToString();
    }

    static char ColourDigit(systemScript sys, Color c)
    {
        // The first of the eight palette colours that matches all four channels exactly gives its
        // index; no match gives ?.
        for (int n = 0; n < 8; n++) {
            if (sys.getcol(n).Equals(c)) {
                return (char)('0' + n);
            }
        }
        return '?';
    }

    static void Mark(char[,] map, Vector3 p, char c)
    {
        int x = (int)(p.x + 0.5f), z = (int)(p.z + 0.5f);
        // Points that round to a cell off the map are dropped.
        if (x >= 0 && x < map.GetLength(0) && z >= 0 && z < map.GetLength(1)) {
            map[x, z] = c;
        }
    }
}
