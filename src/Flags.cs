/*
 * Runs scripted map events and holds progress state that other scripts read, such as the story
 * stage, colour unlocks, cost limits and the on_event pause flag. events(n) is called with a map
 * number or an event id. It hides the status and layer UI, sets on_event, and then either starts a
 * text script or rolls random monsters and ends the event. A script is a text asset from Texts.
 * Its first line runs at once, and each later left click in Update runs one more line through
 * setEventText. When the lines run out, exitEvent restores the UI and clears on_event, which
 * resumes movement in cameraBaseScript and enemyAttackScript.
 */
using UnityEngine;
using System;


public class Flags : MonoBehaviour {

    /// <summary>
    /// Object carrying systemScript; appearMonsters and command 4 save the game through it.
    /// </summary>
    public GameObject system;

    /// <summary>
    /// Per-colour flags for slots 0 to 7. Commands 13, 16, 19, 23 and 26 set slots 3 to 7, always
    /// in both arrays together, and event 78 checks slot 4.
    /// </summary>
    public static bool[] usableColor = new bool[8];
    public static bool[] colorExist = new bool[8];
    
    /// <summary>
    /// Story stage, shared by every script. Commands 4, 13, 19, 23 and 26 raise it to 1 through 5.
    /// The events on maps 59, 27, 15 and 65 play only at stages 1, 2, 3 and 4. cameraBaseScript
    /// allows crossing map edges only from stage 1 on.
    /// </summary>
    public static int story;

    public static int maxCost;
    public static int cost;
    public static int[] costs = { 0, 999, 5, 4, 20, 6, 7, 12 };

    /// <summary>
    /// Prefabs placed by the script commands. Command 3 takes the index from the script line; the
    /// other placing commands use fixed indices.
    /// </summary>
    public GameObject[] eventObjects;

    public GameObject statases;
    public GameObject layeres;
    public GameObject texts;
    public GameObject fadeout;
    public GameObject field;
    /// <summary>
    /// True while a text script runs. Player and hazard movement stop while it is set, and Update
    /// here advances the script on clicks.
    /// </summary>
    public static bool on_event;

    public GameObject[] normalEnemies;
    /// <summary>
    /// Percent chance per eligible tile in appearMonsters. Random.Range(0, 100) yields 0 to 99, so
    /// 2 passes only for 0 and 1, a 2% chance.
    /// </summary>
    public static int enemyRate = 2;

    /// <summary>
    /// Index into Texts of the running script, and the next line of it to run.
    /// </summary>
    private int eventnum;
    private int eventTextLineNum;

    void Start()
    {
        // These are static, so every time a Flags instance starts, the shared cost limit returns
        // to 50 and the spent cost to 0.
        maxCost = 50;
        cost = 0;
        texts.SetActive(false);
    }

    void Update()
    {
        if (on_event) {
            // One click runs exactly one line, including lines that show no text, so each silent
            // command still waits for its own click.
            if (Input.GetMouseButtonDown(0)) {
                print("onEvent");
                setEventText(eventnum, eventTextLineNum);
            }
        }
    }

    private void load()
    {
    }

    /// <summary>
    /// Reloaded and re-split on every line step.
    /// </summary>
    private string[] textLines;

    //ここからイベント記述
    public void events(int n)
    {
        // The panels are hidden for every event, including the default path; exitEvent turns them
        // back on.
        statases.SetActive(false);
        layeres.SetActive(false);

        // Set before the switch so the first line, run at once below, and the following clicks see
        // an event in progress. Paths that call exitEvent clear it again within this same call.
        on_event = true;
        eventTextLineNum = 0;

        //マップイベント
        switch (n) {
            // Id -1 closes the event without spawning monsters.
            case -1:
                exitEvent();
                break;

            case 0:
                // Event 0 also runs on restart from game over or the title while story is 0. It
                // places the player at x 5, z 13 before its script starts.
                GameObject.Find("Player").transform.position = new Vector3(5, GameObject.Find("Player").transform.position.y, 13);
                texts.SetActive(true);
                eventnum = 0;
                setEventText(eventnum, eventTextLineNum);
                break;

            case 1:
                texts.SetActive(true);
                eventnum = 1;
                setEventText(eventnum, eventTextLineNum);
                break;

            case 15:
                // A map event like this one plays its script only at one story stage. At any other
                // stage, entering the map rolls for monsters like any other map.
                if(story == 3) {
                    texts.SetActive(true);
                    eventnum = 8;
                    setEventText(eventnum, eventTextLineNum);
                }else {
                    appearMonsters();
                    exitEvent();
                }
                break;

            // Ids 151, 152, 271, 591, 651 and 781 start their script with no story check.
            case 151:
                texts.SetActive(true);
                eventnum = 9;
                setEventText(eventnum, eventTextLineNum);
                break;
            case 152:
                texts.SetActive(true);
                eventnum = 10;
                setEventText(eventnum, eventTextLineNum);
                break;

            case 27:
                if(story == 2) {
                    texts.SetActive(true);
                    eventnum = 6;
                    setEventText(eventnum, eventTextLineNum);
                }else {
                    appearMonsters();
                    exitEvent();
                }
                break;

            case 271:
                texts.SetActive(true);
                eventnum = 7;
                setEventText(eventnum, eventTextLineNum);
                break;

            case 59:
                if (story == 1) {
                    texts.SetActive(true);
                    eventnum = 2;
                    setEventText(eventnum, eventTextLineNum);
                }else {
                    appearMonsters();
                    exitEvent();
                }
                break;

            case 591:
                texts.SetActive(true);
                eventnum = 3;
                setEventText(eventnum, eventTextLineNum);
                break;

            case 65:
                if (story == 4) {
                    texts.SetActive(true);
                    eventnum = 11;
                    setEventText(eventnum, eventTextLineNum);
                }else {
                    appearMonsters();
                    exitEvent();
                }
                break;

            case 651:
                texts.SetActive(true);
                eventnum = 12;
                setEventText(eventnum, eventTextLineNum);
                break;

            case 78:
                // Gated by colour slot 4 rather than by story; command 16 sets that slot.
                if (!usableColor[4]) {
                    texts.SetActive(true);
                    eventnum = 4;
                    setEventText(eventnum, eventTextLineNum);
                }else {
                    appearMonsters();
                    exitEvent();
                }
                break;

            case 781:
                texts.SetActive(true);
                eventnum = 5;
                setEventText(eventnum, eventTextLineNum);
                break;

            default:
                // Any other map number rolls for monsters, then ends the event at once.
                appearMonsters();
                exitEvent();
                break;
        }
        print("event" + n);
    }

    private void setEventText(int n, int n2)
    {
        TextAsset textAsset = GetComponent<Texts>().getText(n);
        textLines = textAsset.text.Split('\n');

        // Past the last line the event ends and the counter is left unchanged. Because on_event is
        // now false, no further click reaches this method.
        if (textLines.Length <= eventTextLineNum) {
            exitEvent();
            return;
        }
        string[] e = textLines[n2].Split(',');

        switch (int.Parse(e[0])) {
            //セリフ
            case 1:
                // Command 1 shows field 2 as dialogue; field 1 is not read.
                texts.transform.FindChild("Text").gameObject.GetComponent<UnityEngine.UI.Text>().text = e[2];
                break;

            //セリフ終了
            case 2:
                // Command 2 only consumes the line, leaving the previous text on screen.
                break;

            //画像配置
            case 3:
                Instantiate(eventObjects[int.Parse(e[1])], new Vector3(int.Parse(e[2]), eventObjects[int.Parse(e[1])].transform.position.y, int.Parse(e[3])), transform.rotation);
                print(int.Parse(e[2])+","+ int.Parse(e[3]));
                break;

            case 4:
                // Command 4 ends the script. changeMap calls events(56), which resets the counter,
                // takes the default branch and clears on_event. The increment below then leaves
                // the counter at 1, and later clicks are ignored. Story is raised first; the
                // player is then placed at x 10, z 5 and the game is saved.
                story = 1;

                systemScript.mapNum = 56;
                GameObject.Find("Player").GetComponent<cameraBaseScript>().changeMap();
                GameObject.Find("Player").transform.position = new Vector3(10, GameObject.Find("Player").transform.position.y, 5);
                system.GetComponent<systemScript>().datasave();
                break;

            case 5:
                // Commands 5 to 8 turn the player to yaw 0, 90, 270 and 180 degrees.
                GameObject.Find("Player").transform.rotation = Quaternion.Euler(0, 0, 0);
                break;
            case 6:
                GameObject.Find("Player").transform.rotation = Quaternion.Euler(0, 90, 0);
                break;
            case 7:
                GameObject.Find("Player").transform.rotation = Quaternion.Euler(0, 270, 0);
                break;
            case 8:
                GameObject.Find("Player").transform.rotation = Quaternion.Euler(0, 180, 0);
                break;
            case 9:
                GameObject f = Instantiate(fadeout);
                // Parented under Canvas so the fade draws as part of the UI.
                f.transform.SetParent(GameObject.Find("Canvas").transform);
                break;
            case 11:
                Instantiate(eventObjects[2], new Vector3(10, eventObjects[2].transform.position.y, 10), transform.rotation);
                Instantiate(eventObjects[3], new Vector3(11, eventObjects[3].transform.position.y, 10), transform.rotation);
                break;
            case 12:
                GameObject.Find("Player").transform.position = new Vector3(10, GameObject.Find("Player").transform.position.y, 11);
                Instantiate(eventObjects[2], new Vector3(9, eventObjects[2].transform.position.y, 11), transform.rotation);
                // A huge negative damage heals: setHp clamps hp to maxhp, so the player is back
                // to full after the fight.
                GameObject.Find("Player").GetComponent<cameraBaseScript>().setHp(-100000);
                break;
            case 13:
                // Command 13 switches the main camera to skybox clearing, shows the field, unlocks
                // colour 3, raises paintLevel and sets story to 2.
                GameObject.Find("Player").transform.FindChild("Main Camera").GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;
                field.SetActive(true);
                usableColor[3] = true;
                colorExist[3] = true;
                systemScript.paintLevel++;
                story = 2;
                break;
            case 14:
                Instantiate(eventObjects[4], new Vector3(10, eventObjects[4].transform.position.y, 10), transform.rotation);
                break;
            case 15:
                GameObject.Find("Player").transform.position = new Vector3(10, GameObject.Find("Player").transform.position.y, 11);
                Instantiate(eventObjects[4], new Vector3(10, eventObjects[4].transform.position.y, 10), transform.rotation);
                GameObject.Find("Player").GetComponent<cameraBaseScript>().setHp(-100000);
                break;
            case 16:
                usableColor[4] = true;
                colorExist[4] = true;
                systemScript.paintLevel++;
                break;
            case 17:
                Instantiate(eventObjects[7], new Vector3(8, eventObjects[7].transform.position.y, 9), transform.rotation);
                Instantiate(eventObjects[6], new Vector3(8, eventObjects[6].transform.position.y, 10), transform.rotation);
                break;
            case 18:
                GameObject.Find("Player").transform.position = new Vector3(8, GameObject.Find("Player").transform.position.y, 13);
                Instantiate(eventObjects[6], new Vector3(7, eventObjects[6].transform.position.y, 13), transform.rotation);
                GameObject.Find("Player").GetComponent<cameraBaseScript>().setHp(-100000);
                break;
            case 19:
                usableColor[5] = true;
                colorExist[5] = true;
                systemScript.paintLevel++;
                story = 3;
                break;
            case 20:
                Instantiate(eventObjects[8], new Vector3(10, eventObjects[8].transform.position.y, 10), transform.rotation);
                break;
            case 21:
                // Removes the first object found with this clone name before the next fight is
                // placed.
                Destroy(GameObject.Find("LayerdEnemy014_e005(Clone)"));
                GameObject.Find("Player").transform.position = new Vector3(11, GameObject.Find("Player").transform.position.y, 9);
                Instantiate(eventObjects[10], new Vector3(10, eventObjects[10].transform.position.y, 10), transform.rotation);
                break;
            case 22:
                GameObject.Find("Player").transform.position = new Vector3(11, GameObject.Find("Player").transform.position.y, 9);
                Instantiate(eventObjects[9], new Vector3(10, eventObjects[9].transform.position.y, 10), transform.rotation);
                break;
            case 23:
                GameObject.Find("Player").GetComponent<cameraBaseScript>().setHp(-100000);
                usableColor[6] = true;
                colorExist[6] = true;
                systemScript.paintLevel++;
                story = 4;
                break;
            case 24:
                Instantiate(eventObjects[11], new Vector3(10, eventObjects[11].transform.position.y, 10), transform.rotation);
                break;
            case 25:
                Destroy(GameObject.Find("boss07Freezed(Clone)"));
                GameObject.Find("Player").transform.position = new Vector3(11, GameObject.Find("Player").transform.position.y, 9);
                Instantiate(eventObjects[12], new Vector3(10, eventObjects[11].transform.position.y, 10), transform.rotation);
                break;
            case 26:
                GameObject.Find("Player").GetComponent<cameraBaseScript>().setHp(-100000);
                usableColor[7] = true;
                colorExist[7] = true;
                systemScript.paintLevel++;
                story = 5;
                break;
            case 27:
                Destroy(GameObject.Find("LayerdEnemy016_e007(Clone)"));
                break;
        }

        // Advanced after every command, so the next click runs the next line.
        eventTextLineNum++;
    }

    private void exitEvent()
    {
        // The dialogue is cleared so the next event does not open with old text.
        texts.transform.FindChild("Text").gameObject.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
        texts.SetActive(false);
        statases.SetActive(true);
        layeres.SetActive(true);
        on_event = false;
    }

    /// <summary>
    /// Walks every active tile whose default type is neither 0 nor 1. With an enemyRate percent
    /// chance each, it spawns normalEnemies[defaultType] on that tile at the prefab's height, so
    /// the default type doubles as an index into normalEnemies. Example: with 400 eligible tiles
    /// and enemyRate 2, about 8 monsters appear.
    /// </summary>
    private void appearMonsters()
    {
        for(int i = 0; i < systemScript.mapX; i++) {
            for(int j= 0; j < systemScript.mapZ; j++) {
                if (systemScript.tiles[i, j].activeInHierarchy) {
                    if (systemScript.tiles[i, j].GetComponent<tileScript>().getDefaultType() != 0 && systemScript.tiles[i, j].GetComponent<tileScript>().getDefaultType() != 1) {
                        if (UnityEngine.Random.Range(0, 100) < enemyRate) {
                            Instantiate(normalEnemies[systemScript.tiles[i, j].GetComponent<tileScript>().getDefaultType()], new Vector3(systemScript.tiles[i, j].transform.position.x, normalEnemies[systemScript.tiles[i, j].GetComponent<tileScript>().getDefaultType()].transform.position.y, systemScript.tiles[i, j].transform.position.z), transform.rotation);
                        }
                    }
                }
            }
        }
        // Saves after every roll, which happens on each map entry that has no event script to
        // play.
        system.GetComponent<systemScript>().datasave();
    }
}
