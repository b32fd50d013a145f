/*
 * Drives one spawned hazard whose type code sets its speed, lifetime and contact damage. On each
 * unpaused frame it moves by its type, reacts to the tile layers under it and writes its own type
 * into tiles. It also turns its sprite left or right by its motion on screen. It ends when its
 * lifetime runs out, a blocking tile removes it, it touches the player, or the map number changes.
 * Spawners adjust it through setType, setSpd and setdefaultR, and contact damage goes to the
 * player's setHp.
 */
using UnityEngine;

public class enemyAttackScript : MonoBehaviour {

    GameObject cam;
    Quaternion defaultR;

    Vector3 beforeP;
    /// <summary>
    /// Last cell while on the map; tile writes fire only on entering a new cell.
    /// </summary>
    int beforeX;
    int beforeY;
    public int type = 0;

    //パラメータ
    const float maxScale= 0.5f;
    float moveSpd;
    int lifeTime;
    int pow;

    int counter;
    float scale;
    
    /// <summary>
    /// Map number at spawn; the hazard disappears once the map number changes.
    /// </summary>
    int bornArea;

    void Start()
    {
        cam = GameObject.Find("Player").transform.FindChild("Main Camera").gameObject;
        beforeP = transform.position;
        beforeX = (int)(transform.position.x + 0.5f);
        beforeY = (int)(transform.position.z + 0.5f);
        // For types that set moveSpd here, this replaces any speed passed to setSpd before Start
        // runs.
        setParams();
        bornArea = systemScript.mapNum;
    }

    private void setParams()
    {
        switch (type) {
            //──────山、海関連──────
            //falling rock
            case 2:
                moveSpd = 0.05f;
                lifeTime = 120;
                pow = 100;
                break;

            //sand storm
            case 3:
                lifeTime = 120;
                pow = 150;
                // Starts at zero scale and grows in move.
                transform.localScale = new Vector3(0, 0, 0);
                break;

            //tsunami
            case 4:
                moveSpd = 0.08f;
                lifeTime = 120;
                pow = 250;
                break;

            //bird
            case 5:
                moveSpd = 0.02f;
                lifeTime = 120;
                pow = 350;
                break;
            case 51:
                moveSpd = 0.04f;
                lifeTime = 180;
                pow = 350;
                break;

            //Rampage
            case 6:
                moveSpd = 0.12f;
                lifeTime = 120;
                pow = 400;
                break;
            case 61:
                moveSpd = 0.00f;
                // A lifetime of -200 stays below -100, so Update's timer never removes these; they
                // leave only by the other removal paths.
                lifeTime = -200;
                pow = 0;
                break;

            //──────地形関連──────
            //thunder
            case 7:
                lifeTime = 30;
                pow = 120;
                break;
            case 71:
                counter = 0;
                moveSpd = 0.01f;
                lifeTime = -200;
                pow = 80;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Frozen while the paint UI or an event is open, so lifetimes stop counting too.
        if (!systemScript.paint_isOpen && !Flags.on_event) {
            if(bornArea != systemScript.mapNum) {
                Destroy(this.gameObject);
                return;
            }
            move();
            lifeTime--;
            // Values below -100 mark hazards with no time limit; values from -100 to -1 mean the
            // lifetime has expired.
            if (lifeTime < -100) {
                return;
            } else if (lifeTime < 0) {
                Destroy(this.gameObject);
            }
        }
    }

    private void move()
    {
        //種類ごとの動き
        switch (type) {
            //falling rock＆tsunami
            case 2:
                // Types 2, 4, 5 and 51 restore the spawn heading every frame. Types 5 and 51 then
                // turn up to 30 degrees either way before stepping, which gives a wandering path.
                transform.rotation = defaultR;
                transform.Translate(Vector3.forward * moveSpd);
                break;
            case 3:
                // Scale grows linearly: lifetime 120 gives 0, 60 gives 0.25 and 0 gives 0.5.
                transform.localScale = new Vector3((float)(120 - lifeTime) / 120 * maxScale, (float)(120 - lifeTime) / 120 * maxScale, (float)(120 - lifeTime) / 120 * maxScale);
                break;
            case 4:
                transform.rotation = defaultR;
                transform.Translate(Vector3.forward * moveSpd);
                break;
            case 5:
                transform.rotation = defaultR;
                transform.Rotate(0, UnityEngine.Random.Range(-30.0f, 30.0f), 0);
                transform.Translate(Vector3.forward * moveSpd);
                break;
            case 51:
                transform.rotation = defaultR;
                transform.Rotate(0, UnityEngine.Random.Range(-30.0f, 30.0f), 0);
                transform.Translate(Vector3.forward * moveSpd);
                break;
            case 6:
                // Rampage keeps its current rotation.
                transform.Translate(Vector3.forward * moveSpd);
                break;
            case 71:
                // Homes on the player at its own height, so it turns only horizontally.
                Vector3 tar = new Vector3(GameObject.Find("Player").transform.position.x, transform.position.y, GameObject.Find("Player").transform.position.z);
                transform.LookAt(tar);
                transform.Translate(Vector3.forward * moveSpd);
                break;
        }

        //タイル処理
        int x = (int)(transform.position.x + 0.5f);
        int y = (int)(transform.position.z + 0.5f);
        if (onArea(x, y)) {
            int[] tileTypes = systemScript.tiles[x, y].GetComponent<tileScript>().getTypes();
            bool effective = systemScript.tiles[x, y].GetComponent<tileScript>().baseIsEffective();

            // Layer 0 is the base and counts only when baseIsEffective is true. destroyObj does
            // not end the loop, and Unity removes the object only later in the frame, so the rest
            // of this method still runs.
            for (int i = 0; i < 4; i++) {
                bool makeMove = true;
                if (!effective) {
                    if (i == 0) {
                        makeMove = false;
                    }
                }

                if (makeMove) {
                    // Tile type 1 removes every hazard except the sand storm and both thunder
                    // types.
                    if (type != 3 && type != 7 && type != 71) {
                        if (tileTypes[i] == 1) {
                            destroyObj();
                        }
                    }
                    // Each of these types has one tile that stops it: falling rock ends on 3,
                    // tsunami on 2 and rampage on 5.
                    switch (type) {
                        case 2:
                            if (tileTypes[i] == 3) {
                                destroyObj();
                            }
                            break;
                        case 4:
                            if (tileTypes[i] == 2) {
                                destroyObj();
                            }
                            break;
                        case 6:
                            if (tileTypes[i] == 5) {
                                destroyObj();
                            }
                            break;
                        default:
                            break;
                    }
                }
            }

            //特殊タイル書き換え処理
            switch (type) {
                case 2:
                    // Rock, bird and rampage mark each new cell they enter with their own type.
                    if (!(beforeX == x && beforeY == y)) {
                        systemScript.tiles[x, y].GetComponent<tileScript>().setTypeLayer(type);
                    }
                    break;
                case 3:
                    // The sand storm marks the 3×3 block around it once, halfway through its 120
                    // frames.
                    if (lifeTime == 60) {
                        for (int xx = 0; xx < 3; xx++) {
                            for (int yy = 0; yy < 3; yy++) {
                                if (onArea(x - 1 + xx, y - 1 + yy)) {
                                    systemScript.tiles[x - 1 + xx, y - 1 + yy].GetComponent<tileScript>().setTypeLayer(type);
                                }
                            }
                        }
                    }
                    break;
                case 5:
                    if (!(beforeX == x && beforeY == y)) {
                        systemScript.tiles[x, y].GetComponent<tileScript>().setTypeLayer(type);
                    }
                    break;
                case 6:
                    if (!(beforeX == x && beforeY == y)) {
                        systemScript.tiles[x, y].GetComponent<tileScript>().setTypeLayer(type);
                    }
                    break;
                case 7:
                    // Thunder marks the four neighbouring cells, not its own, once at lifetime 25,
                    // which is its sixth frame.
                    if (lifeTime == 25) {
                        if (onArea(x - 1, y)) {
                            systemScript.tiles[x - 1, y].GetComponent<tileScript>().setTypeLayer(type);
                        }
                        if (onArea(x + 1, y)) {
                            systemScript.tiles[x + 1, y].GetComponent<tileScript>().setTypeLayer(type);
                        }
                        if (onArea(x, y - 1)) {
                            systemScript.tiles[x, y - 1].GetComponent<tileScript>().setTypeLayer(type);
                        }
                        if (onArea(x, y + 1)) {
                            systemScript.tiles[x, y + 1].GetComponent<tileScript>().setTypeLayer(type);
                        }
                    }
                    break;
                case 71:
                    // The counter runs from 1 to 151: the thunder child shows at 61 to 90, hides
                    // at 91 to 150, and the count restarts after 151. Trails are written as type
                    // 7.
                    counter++;
                    if (!(beforeX == x && beforeY == y)) {
                        systemScript.tiles[x, y].GetComponent<tileScript>().setTypeLayer(7);
                    }
                    if (counter > 150) {
                        counter = 0;
                    } else if (counter > 90) {
                        gameObject.transform.FindChild("thunder").gameObject.SetActive(false);
                    } else if (counter > 60) {
                        gameObject.transform.FindChild("thunder").gameObject.SetActive(true);
                    }
                    break;
                default:
                    break;  
            }
            beforeX = x;
            beforeY = y;
        }

        //playerから相対的に見て移動方向の取得画像とアニメーション変更
        if (type != 3 && type != 6 && type != 7) {
            Vector3 cp = cam.GetComponent<Camera>().WorldToScreenPoint(beforeP);
            Vector3 np = cam.GetComponent<Camera>().WorldToScreenPoint(transform.position);
            if (cp.x >= np.x) {
                GetComponent<playerScript>().setLR(0);
            } else {
                GetComponent<playerScript>().setLR(1);
            }
            GetComponent<playerScript>().Update();
            beforeP = transform.position;
        }
    }

    //変更する為アクセス口
    public void setType(int t)
    {
        // Re-runs setParams so the lifetime, damage and speed match the new type.
        type = t;
        setParams();
    }
    public void setSpd(float s)
    {
        moveSpd = s;
    }
    public void setdefaultR(Quaternion dr)
    {
        defaultR = dr;
    }

    //参照するための口
    public int getPow()
    {
        return pow;
    }

    private void destroyObj()
    {
        Destroy(this.gameObject);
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

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player") {
            print("hit");
            // Contact removes the hazard, except for the sand storm and both thunder types, which
            // hurt again on each new entry. In every case the damage dealt is pow.
            if (type != 3 && type != 71 && type != 7) {
                Destroy(this.gameObject);
            }
            other.gameObject.GetComponent<cameraBaseScript>().setHp(pow);
        }
    }
}
