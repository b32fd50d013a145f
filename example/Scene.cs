/*
 * Builds the whole object tree before any frame runs: the two manager objects, the player with its
 * camera and sprite children, the canvas whose buttons call methods on systemScript and
 * cameraBaseScript, and templates kept under an inactive root. The second half assigns the fields
 * the scripts read, joining these pieces: Flags gets the event objects, enemies and UI panels,
 * systemScript the tile template, maps and paint UI, and cameraBaseScript the sprite and views.
 * Program calls Build before the first Engine.RunFrame, so every field is set before any script's
 * Start or Update reads it. Data files come from a Resources folder beside the running program,
 * and a missing one leaves its slot null.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Creates what the Unity scene and the inspector would hold, in creation order, and sets the
/// scripts' public fields. Art is a blank placeholder: an object with no mesh or texture.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        GameObject texts = new GameObject("texts");
        Flags flags = texts.AddComponent<Flags>();
        Texts eventTexts = texts.AddComponent<Texts>();
        GameObject system = new GameObject("system");
        systemScript sys = system.AddComponent<systemScript>();

        GameObject player = new GameObject("Player");
        player.tag = "Player";
        // Starts at (10, 0.5, 10), which Show rounds to tile (10, 10).
        player.transform.position = new Vector3(10, 0.5f, 10);
        // With the default radius of 0.5 on both sides, the player touches another collider when
        // their ground distance is under 1.
        player.AddComponent<Collider>();
        cameraBaseScript cam = player.AddComponent<cameraBaseScript>();
        // As a child of the player, the camera sits 3 up and 5 behind it and follows its moves.
        GameObject mainCamera = Make("Main Camera", player, new Vector3(0, 3, -5));
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<cameraScript>().player = player;
        GameObject sprite = Make("sprite", player, Vector3.zero);
        sprite.AddComponent<playerScript>();
        GameObject staff = Make("staff", player, new Vector3(0.3f, 0, 0));

        GameObject field = new GameObject("field");

        GameObject canvas = Ui("Canvas", null);
        GameObject status = Ui("status", canvas);
        // The method group binds to this sys instance now, so the button calls that component's
        // method when pressed.
        GameObject statusBtn = Btn("statusBtn", status, sys.openPaintView);
        GameObject hpBar = Ui("hpBar", status);
        // The bar's width is what show prints as hp; 200 is its starting value.
        hpBar.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
        GameObject layers = Ui("layers", canvas);
        GameObject layerBase = Ui("layerBase", layers);
        GameObject selectedFrame = Ui("selectedFrame", layers);
        Btn("turnLBtn", layers, sys.turnL);
        Btn("turnRBtn", layers, sys.turnR);
        Btn("resetBtn", layers, sys.layerClickReset);
        GameObject paintWindow = Ui("paintWindow", canvas);
        GameObject colorPalletBase = Ui("colorPalletBase", paintWindow);
        GameObject[] colorPallet = new GameObject[8];
        for (int i = 0; i < 8; i++) {
            // Copying i gives each lambda its own index; capturing the loop variable itself would
            // leave all eight buttons with the value 8 after the loop.
            int n = i;
            colorPallet[i] = Btn("color" + i, colorPalletBase, () => sys.setcolor(n));
            colorPallet[i].AddComponent<Image>();
        }
        GameObject costText = Ui("costText", paintWindow);
        costText.AddComponent<Text>();
        GameObject paintPageText = Ui("paintPageText", paintWindow);
        paintPageText.AddComponent<Text>();
        GameObject selectedColor = Ui("selectedColor", paintWindow);
        selectedColor.AddComponent<Image>();
        Btn("nextBtn", paintWindow, sys.nextPage);
        Btn("beforeBtn", paintWindow, sys.beforePage);
        Btn("closeBtn", paintWindow, sys.closePaintView);
        GameObject textWindow = Ui("textWindow", canvas);
        // The child must be named Text, since Show looks it up by that name inside the text
        // window.
        Ui("Text", textWindow).AddComponent<Text>();
        GameObject gameOverView = Ui("gameOverView", canvas);
        Btn("retryBtn", gameOverView, cam.gameover);
        Btn("titleBtn", gameOverView, cam.backTitle);
        GameObject titleView = Ui("titleView", canvas);
        Btn("startBtn", titleView, cam.hideTitle);
        Btn("endBtn", titleView, sys.end);
        // The title view is built but starts hidden, so show does not list it until something
        // activates it.
        titleView.SetActive(false);
        Ui("saveText", canvas).AddComponent<saveTextScript>();

        // Prefabs: children of an inactive root, so that they neither update nor are found.
        GameObject prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        // The tile template sits 0.4 below its parent's origin, and the children below are placed
        // relative to it.
        GameObject tile = Make("tile", prefabs, new Vector3(0, -0.4f, 0));
        tile.AddComponent<Renderer>();
        tileScript ts = tile.AddComponent<tileScript>();
        ts.layerTiles = new GameObject[3];
        ts.stone = new GameObject[3];
        ts.wind = new GameObject[3];
        for (int i = 0; i < 3; i++) {
            // The three layer tiles are stacked 0.1 apart, at local heights 0.1, 0.2 and 0.3.
            ts.layerTiles[i] = Make("layerTile" + i, tile, new Vector3(0, 0.1f * (i + 1), 0));
            ts.layerTiles[i].AddComponent<Renderer>();
        }
        for (int i = 0; i < 3; i++) {
            ts.stone[i] = Make("stone" + i, tile, new Vector3(0, 0.5f, 0));
        }
        ts.fire = Make("fire", tile, new Vector3(0, 0.5f, 0));
        ts.fire.AddComponent<ParticleSystem>();
        ts.water = Make("water", tile, new Vector3(0, 0.5f, 0));
        ts.water.AddComponent<ParticleSystem>();
        ts.wood = new[] { Make("wood0", tile, new Vector3(0, 0.5f, 0)), Make("wood1", tile, new Vector3(0, 0.5f, 0)) };
        for (int i = 0; i < 3; i++) {
            ts.wind[i] = Make("wind" + i, tile, new Vector3(0, 1f, 0));
            ts.wind[i].AddComponent<windScript>();
        }
        ts.thunder = Make("thunder", tile, new Vector3(0, 0.5f, 0));
        ts.thunder.AddComponent<thunderScript>().thunder = Make("bolt", ts.thunder, new Vector3(0, 1f, 0));
        // Show prints + for any tile whose child of exactly this name is active.
        Make("layerPannel", tile, new Vector3(0, 0.45f, 0)).AddComponent<Renderer>();

        GameObject paintTile = Ui("paintTile", prefabs);
        // Paint tiles start as half-transparent white.
        paintTile.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
        GameObject layerBar = Ui("layerBar", prefabs);
        layerBar.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 10);
        layerBar.AddComponent<Image>();
        GameObject masic = Make("masicEffect", prefabs, Vector3.zero);
        masic.AddComponent<masicEffect>();
        GameObject fadeout = Ui("fadeout", prefabs);
        // The fade image starts opaque black.
        fadeout.AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        fadeout.AddComponent<fadeOutColor>();
        GameObject deathEffect = Make("deathEffect", prefabs, Vector3.zero);
        deathEffect.AddComponent<enemyDeathEffectScript>().f = 1;

        // The array is indexed by attack type, so it needs 72 slots to hold type 71; only the nine
        // listed types are filled and the rest stay null.
        GameObject[] attacks = new GameObject[72];
        foreach (int t in new[] { 2, 3, 4, 5, 51, 6, 61, 7, 71 }) {
            attacks[t] = Make("attack" + t, prefabs, new Vector3(0, 0.5f, 0));
            attacks[t].AddComponent<enemyAttackScript>().type = t;
            // The collider lets each attack raise trigger events, and show marks attacks with *.
            attacks[t].AddComponent<playerScript>();
            attacks[t].AddComponent<Collider>();
        }
        // Only type 71 gets an extra child named thunder, one unit above.
        Make("thunder", attacks[71], new Vector3(0, 1f, 0));

        GameObject[] normalEnemies = new GameObject[8];
        // Normal enemies of types 2 to 7 each use the attack template of the same number; slots 0
        // and 1 stay null, and a call event number of 0 adds no eventEnemyScript.
        for (int t = 2; t < 8; t++) {
            normalEnemies[t] = Enemy("enemy" + t, prefabs, t, 0, attacks[t], null, deathEffect);
        }
        // Thirteen entries, the same count as the event text files loaded below; the one plain
        // Make entry carries no script.
        GameObject[] eventObjects = {
            Guide("guide0", prefabs),
            Enemy("tutorialEnemy", prefabs, 0, 1, null, null, deathEffect),
            Guide("guide2", prefabs),
            Enemy("boss11", prefabs, 11, 591, attacks[3], attacks[2], deathEffect),
            Guide("guide4", prefabs),
            Enemy("boss12", prefabs, 12, 781, attacks[4], attacks[7], deathEffect),
            Guide("guide6", prefabs),
            Enemy("boss13", prefabs, 13, 271, attacks[5], attacks[51], deathEffect),
            Enemy("LayerdEnemy014_e005", prefabs, 14, 151, null, attacks[5], deathEffect),
            Guide("guide9", prefabs),
            Enemy("boss15", prefabs, 15, 152, null, attacks[51], deathEffect),
            Make("boss07Freezed", prefabs, new Vector3(0, 0.5f, 0)),
            Enemy("LayerdEnemy016_e007", prefabs, 16, 651, attacks[71], attacks[61], deathEffect),
        };

        // The inspector's fields.
        eventTexts.text = new TextAsset[13];
        // Loads events/0.txt to events/12.txt; a missing file leaves null in its slot.
        for (int i = 0; i < 13; i++) {
            eventTexts.text[i] = Load("events/" + i + ".txt");
        }
        flags.system = system;
        flags.eventObjects = eventObjects;
        flags.normalEnemies = normalEnemies;
        flags.statases = status;
        flags.layeres = layers;
        flags.texts = textWindow;
        flags.fadeout = fadeout;
        flags.field = field;

        sys.tile = tile;
        sys.player = player;
        sys.txt001 = Load("txt001.txt");
        // One hundred map slots, maps/0.txt to maps/99.txt, each null when its file is missing.
        sys.maps = new TextAsset[100];
        for (int i = 0; i < 100; i++) {
            sys.maps[i] = Load("maps/" + i + ".txt");
        }
        sys.field = field;
        sys.statusBtn = statusBtn;
        sys.paintWindow = paintWindow;
        sys.paintTile = paintTile;
        for (int i = 0; i < 8; i++) {
            // tileMat is filled here but not created, so systemScript must already hold an array
            // of at least eight.
            sys.tileMat[i] = new Material();
            sys.tileMat[i].name = "tile" + i;
        }
        sys.costText = costText;
        sys.colorPalletBase = colorPalletBase;
        sys.colorPallet = colorPallet;
        sys.paintPageText = paintPageText;
        sys.selectedColor = selectedColor;
        sys.selectedFrame = selectedFrame;
        sys.layerBase = layerBase;
        sys.layerBar = layerBar;
        // Seven empty slots, one per layer that Show walks; nothing here fills them.
        sys.layerBars = new GameObject[7];
        sys.staff = staff;
        sys.masicEffect = masic;

        cam.system = system;
        // cam.player is the sprite child, whereas sys.player above is the Player root that carries
        // the collider.
        cam.player = sprite;
        cam.hpBar = hpBar;
        cam.gameOverView = gameOverView;
        cam.titleView = titleView;
        // events is the texts object, which carries both Flags and Texts.
        cam.events = texts;
    }

    /// <summary>
    /// Make needs a non-null parent, as it reads parent.transform; Ui below accepts null and leaves
    /// the object at the root.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        g.transform.localPosition = localPosition;
        return g;
    }

    static GameObject Ui(string name, GameObject parent)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<RectTransform>();
        if (parent != null) {
            g.transform.SetParent(parent.transform);
        }
        return g;
    }

    /// <summary>
    /// A UI object with a Button that has exactly one click listener, the given action.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, UnityAction onClick)
    {
        GameObject g = Ui(name, parent);
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    static GameObject Guide(string name, GameObject prefabs)
    {
        // Guide objects sit one unit up and carry eventDisappearScript.
        GameObject g = Make(name, prefabs, new Vector3(0, 1f, 0));
        g.AddComponent<eventDisappearScript>();
        return g;
    }

    /// <summary>
    /// Every enemy gets a child hpBar one unit above and stretched 12 times along x, a playerScript
    /// and a collider; eventEnemyScript is added only when callEventNum is above zero, as with the
    /// tutorial enemy's 1.
    /// </summary>
    static GameObject Enemy(string name, GameObject prefabs, int type, int callEventNum, GameObject attack, GameObject attack2, GameObject deathEffect)
    {
        GameObject g = Make(name, prefabs, new Vector3(0, 0.5f, 0));
        enemyScript e = g.AddComponent<enemyScript>();
        e.type = type;
        e.callEventNum = callEventNum;
        e.attackObj = attack;
        e.attackObj2 = attack2;
        e.deathEffect = deathEffect;
        e.hpBar = Make("hpBar", g, new Vector3(0, 1f, 0));
        e.hpBar.transform.localScale = new Vector3(12, 1, 1);
        g.AddComponent<playerScript>();
        g.AddComponent<Collider>();
        if (callEventNum > 0) {
            g.AddComponent<eventEnemyScript>();
        }
        return g;
    }

    /// <summary>A data file of src/Resources as a TextAsset; null when there is none.</summary>
    static TextAsset Load(string path)
    {
        // The path resolves under Resources next to the running program, and an existing file is
        // read whole as one string.
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
    }
}
