/*
 * Controls the player: it moves by keys, turns by mouse drag, applies tile effects and damage,
 * keeps HP and its bar, and handles game over and the title flow. Each frame, while neither the
 * paint UI nor an event pauses play, move rounds the position to a tile cell. It then switches
 * maps at the edges and applies that cell's damage layers and special behaviour. Edge crossings
 * and restarts go through changeMap or systemScript's mapping and setAllState, and then call
 * Flags.events, so every map entry may start an event or spawn monsters. Damage from tiles,
 * hazards and events all ends in hpLimitter, which opens the game-over view below zero.
 */
using UnityEngine;
using System;

public class cameraBaseScript : MonoBehaviour {

    Vector3 beforeP;
    Vector3 mouseP = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Static cell of the last frame; a map switch is checked only when the rounded cell changes.
    /// </summary>
    public static int beforeX;
    public static int beforeZ;
    Vector3 r;

    public GameObject system;
    public GameObject player;
    public GameObject hpBar;
    float cameraRspd = 0.5f;
    float moveSpd;
    float defaultMoveSpd = 0.06f;
    bool slipping;
    Vector3 slipMove;
    bool flying;
    int flyingTime;
    Vector3 flyMove;

    /// <summary>
    /// Kept between 0 and maxhp by hpLimitter after every change.
    /// </summary>
    int hp;
    int maxhp = 1000;
    float maxHpWidth = 200;
    public GameObject gameOverView;
    public GameObject titleView;

    public GameObject events;

    // Use this for initialization
    void Start()
    {
        beforeP = transform.position;
        slipping = false;
        flying = false;
        flyingTime = 0;
        hp = maxhp;
        moveSpd = defaultMoveSpd;
        gameOverView.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!systemScript.paint_isOpen && !Flags.on_event) {
            move();
            cameraRotate();
        } else {
            // Events move the player while play is paused; the next step starts from there.
            beforeP = transform.position;
        }
    }

    //移動
    private void move()
    {
        // Flying and slipping replace key input. A launch lasts flyingTime + 1 frames: at level 2
        // it starts at 20, moves on the values 20 down to 0, and stops when it reaches -1.
        if (flying) {
            transform.position += flyMove;
            flyingTime--;
            if (flyingTime < 0) {
                flying = false;
            }
        } else if (slipping) {
            transform.position += slipMove;
        } else {
            //左右移動
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) {
                transform.Translate(Vector3.left * moveSpd);
                player.GetComponent<playerScript>().setLR(0);
            } else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) {
                transform.Translate(Vector3.right * moveSpd);
                player.GetComponent<playerScript>().setLR(1);
            }
            //上下移動
            if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)) {
                transform.Translate(Vector3.forward * moveSpd);
            } else if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S)) {
                transform.Translate(Vector3.back * moveSpd);
            }
        }

        //マップ外から外への対応
        int x = (int)(transform.position.x + 0.5f);
        int z = (int)(transform.position.z + 0.5f);
        // Edges lead to other maps only from story 1 on. East or west changes mapNum by 10 and
        // north or south by 1, so map 56 east becomes 66. The player reappears on the opposite
        // side.
        if (Flags.story >= 1) {
            if (x != beforeX || z != beforeZ) {
                if (x == systemScript.mapX - 1) {
                    systemScript.mapNum += 10;
                    transform.position = new Vector3(3, transform.position.y, 10);
                    // beforeP follows the teleport, so a blocked-tile revert this frame does not
                    // pull the player back toward the old spot.
                    beforeP = transform.position;
                    changeMap();
                } else if (x == 0) {
                    systemScript.mapNum -= 10;
                    transform.position = new Vector3(17, transform.position.y, 10);
                    beforeP = transform.position;
                    changeMap();
                } else if (z == systemScript.mapZ - 1) {
                    systemScript.mapNum += 1;
                    transform.position = new Vector3(10, transform.position.y, 3);
                    beforeP = transform.position;
                    changeMap();
                } else if (z == 0) {
                    systemScript.mapNum -= 1;
                    transform.position = new Vector3(10, transform.position.y, 17);
                    beforeP = transform.position;
                    changeMap();
                }
                print(systemScript.mapNum);
            }
        }


        //マップ上の場合の処理
        if (onArea(x, z)) {
            int type = systemScript.tiles[x, z].GetComponent<tileScript>().getTileType();
            int[] types = systemScript.tiles[x, z].GetComponent<tileScript>().getTypes();
            bool effective = systemScript.tiles[x, z].GetComponent<tileScript>().baseIsEffective();
            int level = systemScript.tiles[x, z].GetComponent<tileScript>().getlevel();

            // Speed and slipping are reset every frame and re-derived from the tile underfoot.
            moveSpd = defaultMoveSpd;
            slipping = false;

            //ベースダメージ
            if (effective) {
                // Tile damage applies on every frame the player stands on the tile.
                tileDamage(types[0], level);
            }
            //レイヤーダメージ
            for (int i = 1; i < 4; i++) {
                if (systemScript.tiles[x, z].activeInHierarchy) {
                    tileDamage(types[i], level);
                }
            }

            //タイル特効処理
            if (systemScript.tiles[x, z].activeInHierarchy) {
                switch (type) {
                    case 1:
                        // Type 1 blocks the player: the step is undone.
                        transform.position = beforeP;
                        break;
                    case 3:
                        switch (level) {
                            case 1:
                                // Level 1 halves the speed, level 2 quarters it, level 3 cuts it
                                // to an eighth, and any other level halves it.
                                moveSpd = defaultMoveSpd / 2;
                                break;
                            case 2:
                                moveSpd = defaultMoveSpd / 4;
                                break;
                            case 3:
                                moveSpd = defaultMoveSpd / 8;
                                break;
                            default:
                                moveSpd = defaultMoveSpd / 2;
                                break;
                        }
                        break;
                    case 5:
                        // Fires only when the player actually moved. The last step is rotated by a
                        // random yaw and repeated for 10 frames per level.
                        if (!(beforeP == transform.position) && !flying) {
                            flying = true;
                            flyingTime = 10 * level;
                            Vector3 dir = transform.position - beforeP;
                            flyMove = Quaternion.Euler(0, UnityEngine.Random.Range(0.0f, 360.0f), 0) * dir;
                        }
                        break;
                    case 6:
                        // The last step repeats every frame. Since that keeps the player moving,
                        // the slide continues until a tile of another type resets slipping.
                        if (!(beforeP == transform.position)) {
                            slipping = true;
                            slipMove = transform.position - beforeP;
                        }
                        break;
                    default:
                        break;
                }
            } else {
                // An inactive tile counts as solid.
                transform.position = beforeP;
            }
        }

        // Stored after all corrections, so the next frame's revert and step direction start from
        // here.
        beforeP = transform.position;
        beforeX = x;
        beforeZ = z;
    }

    /// <summary>
    /// Yaw follows the horizontal drag from the press point at 0.5 degrees per pixel, added to the
    /// yaw saved at the last release. Example: dragging 100 pixels right adds 50 degrees.
    /// </summary>
    private void cameraRotate() {
        if (Input.GetMouseButtonDown(0)) {
            mouseP = Input.mousePosition;
        }
        if (Input.GetMouseButton(0)) {
            transform.rotation = Quaternion.Euler(0, -(mouseP.x - Input.mousePosition.x) * cameraRspd + r.y, 0);
        }
        if (Input.GetMouseButtonUp(0)) {
            r = transform.eulerAngles;
        }
    }


    //タイルダメージ量設定
    private void tileDamage(int tt, int tlv)
    {
        // Per-frame HP change by layer type, scaled by tile level: type 2 costs the level, 4 heals
        // the level and 7 costs twice the level. At level 3, type 7 drains 6 HP a frame, so a full
        // 1000 HP lasts about 167 frames.
        switch (tt) {
            case 2:
                hp -= 1 * tlv;
                break;
            case 4:
                hp += 1 * tlv;
                break;
            case 7:
                hp -= 2 * tlv;
                break;
        }
        hpLimitter();
        setHpBar();
    }

    //HP制限
    private void hpLimitter()
    {
        // Only a value below zero triggers game over; reaching exactly zero does not.
        if (hp < 0) {
            hp = 0;
            openGameOver();
        } else if (hp > maxhp) {
            hp = maxhp;
        }
    }

    /// <summary>
    /// Positive values damage and negative values heal; hazards pass their pow here on contact.
    /// </summary>
    public void setHp(int damage)
    {
        hp -= damage;
        hpLimitter();
        setHpBar();
    }

    private void setHpBar()
    {
        // Width scales with the HP share: 500 of 1000 HP gives 100 of 200.
        hpBar.GetComponent<RectTransform>().sizeDelta = new Vector2(hp / (float)maxhp * maxHpWidth, hpBar.GetComponent<RectTransform>().rect.height);
    }

    private bool onArea(int x, int y)
    {
        bool area = false;

        if (x >= 0 && x < systemScript.mapX) {
            if (y >= 0 && y < systemScript.mapZ) {
                area = true;
            }
        }
        return area;
    }

    /// <summary>
    /// Callers set mapNum first. The map is then rebuilt and its states applied, and the event for
    /// the new map number runs.
    /// </summary>
    public void changeMap()
    {
        system.GetComponent<systemScript>().mapping();
        system.GetComponent<systemScript>().setAllState();
        systemScript.events.GetComponent<Flags>().events(systemScript.mapNum);
    }

    private void openGameOver()
    {
        // paint_isOpen doubles as the pause flag that stops movement here and in the hazards.
        systemScript.paint_isOpen = true;
        gameOverView.SetActive(true);
    }

    /// <summary>
    /// Restarts play with full HP: reloads the save, rebuilds the map and, at story 0, replays the
    /// opening event.
    /// </summary>
    public void gameover()
    {
        gameOverView.SetActive(false);
        systemScript.paint_isOpen = false;
        hp = maxhp;

        system.GetComponent<systemScript>().dataload();
        system.GetComponent<systemScript>().mapping();
        system.GetComponent<systemScript>().setAllState();
        if (Flags.story == 0) {
            events.GetComponent<Flags>().events(0);
        }
    }

    /// <summary>
    /// Keeps play paused behind the title screen; hideTitle resumes with the same reload steps as
    /// gameover.
    /// </summary>
    public void backTitle()
    {
        systemScript.paint_isOpen = true;
        gameOverView.SetActive(false);
        titleView.SetActive(true);
    }

    public void hideTitle()
    {
        systemScript.paint_isOpen = false;
        gameOverView.SetActive(false);
        titleView.SetActive(false);
        hp = maxhp;

        system.GetComponent<systemScript>().dataload();
        system.GetComponent<systemScript>().mapping();
        system.GetComponent<systemScript>().setAllState();
        if (Flags.story == 0) {
            events.GetComponent<Flags>().events(0);
        }
    }
}
