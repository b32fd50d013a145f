/*
 * Runs one enemy each frame. Start uses the type number to set hp, speed, attack interval and
 * cost. Update runs only while systemScript.paint_isOpen and Flags.on_event are both false; it
 * calls move, which picks a movement for the type, fires through attack, turns the sprite through
 * the playerScript on the same object, and applies the tile under the enemy's rounded grid cell.
 * Tile hits go through tileDamage, which clamps hp and rescales the bar, and Update then handles
 * death. beforeP, beforeX and beforeY carry last frame's position between frames, and slides and
 * launches are built from that difference.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyScript : MonoBehaviour {

	/// <summary>
	/// Chooses the stats in Start and the branches in move, attack and tileDamage: 0–7 are regular
	/// enemies and 11–16 are bosses; any other value leaves maxhp and hp at 0, so the first Update
	/// destroys the enemy.
	/// </summary>
	public int type;

	private int maxhp;
	private int hp;
	/// <summary>
	/// Position at the end of the previous move. Stepping onto a tile of type 1 resets the enemy to
	/// it, and the slide and launch directions are this frame's position minus it.
	/// </summary>
	private Vector3 beforeP;
	/// <summary>
	/// Grid cell found by adding 0.5 and truncating, e.g. x = 3.6 gives 4; truncation goes toward
	/// zero, so x between -1.5 and 0.5 all give cell 0.
	/// </summary>
	private int beforeX;
	private int beforeY;
	private float defaultMoveSpd;
	/// <summary>
	/// Reset to defaultMoveSpd each frame inside the map and then cut by slowing tiles; the value
	/// set at the end of move is only used by the next frame's movement.
	/// </summary>
	private float moveSpd;

	/// <summary>
	/// Added to Flags.maxCost when this enemy dies.
	/// </summary>
	private int cost;

	/// <summary>
	/// While true, move skips the AI and adds slipMove each frame; it is cleared every frame and
	/// set again only on another sliding tile, so a slide lasts while it keeps crossing such tiles.
	/// </summary>
	private bool slipping;
	private Vector3 slipMove;

	private bool flying;
	/// <summary>
	/// Set to 10 * tile level on launch and counted down until below zero, so the flight lasts 10 *
	/// level + 1 frames, e.g. 21 frames at level 2.
	/// </summary>
	private int flyingTime;
	private Vector3 flyMove;

	private GameObject player;
	private GameObject cam;

	public GameObject hpBar;

	public GameObject attackObj;
	private int atkInterval;
	/// <summary>
	/// Advanced only by attack. Regular enemies and types 14–16 also move only after it passes
	/// atkInterval / 5, so they pause after each reset, e.g. 48 frames for type 2.
	/// </summary>
	private int atkIntervalCounter;

	public GameObject deathEffect;

	/// <summary>
	/// Frame counter for bosses 12, 13 and 16; once it passes 180, bossCounter2 is picked again as
	/// 0 (strafe left) or 1 (strafe right), since Random.Range with ints excludes the upper bound.
	/// </summary>
	private int bossCounter1;
	private int bossCounter2;
	public GameObject attackObj2;
	
	/// <summary>
	/// Regular enemies and types 14–16 act only within this range; inside a quarter of it (2.5)
	/// regular enemies strafe, and inside a tenth (1) types 14–16 strafe or back off.
	/// </summary>
	private float searchDistance = 10f;

	/// <summary>
	/// Map number at spawn; the enemy is destroyed as soon as systemScript.mapNum changes.
	/// </summary>
	private int bornArea;

	/// <summary>
	/// X scale of the hp bar at full hp.
	/// </summary>
	private float maxHpWidth = 12f;

	/// <summary>
	/// A positive value fires that event through the eventEnemyScript on the same object on death,
	/// so that component must be present.
	/// </summary>
	public int callEventNum;

	// Use this for initialization
	void Start () {

		player = GameObject.Find ("Player");
		cam = GameObject.Find ("Player").transform.FindChild ("Main Camera").gameObject;

		// Seeding with the spawn position makes the first frame's movement deltas start from zero
		// and keeps the spawn cell from counting as a cell change for type 0.
		beforeP = transform.position;
		beforeX = (int)(transform.position.x + 0.5f);
		beforeY = (int)(transform.position.z + 0.5f);

		slipping = false;
		flying = false;
		flyingTime = 0;

		atkIntervalCounter = 0;
		switch(type){
			case 0:
				maxhp = 100;
				defaultMoveSpd = 0.01f;
				atkInterval = 100;
				cost = 1;
			break;

			case 1:
				maxhp = 100;
				defaultMoveSpd = 0.01f;
				atkInterval = 100;
				cost = 1;
			break;

			case 2:
				maxhp = 120;
				defaultMoveSpd = 0.01f;
				atkInterval = 240;
				cost = 1;
			break;

			case 3:
				maxhp = 100;
				defaultMoveSpd = 0.01f;
				atkInterval = 420;
				cost = 1;
			break;

			case 4:
				maxhp = 100;
				defaultMoveSpd = 0.015f;
				atkInterval = 120;
				cost = 1;
			break;

			case 5:
				maxhp = 100;
				defaultMoveSpd = 0.02f;
				atkInterval = 240;
				cost = 2;
			break;

			case 6:
				maxhp = 100;
				defaultMoveSpd = 0.01f;
				atkInterval = 300;
				cost = 2;
			break;

			case 7:
				maxhp = 200;
				defaultMoveSpd = 0.03f;
				atkInterval = 360;
				cost = 3;
			break;


			case 11:
				maxhp = 500;
				defaultMoveSpd = 0.01f;
				atkInterval = 900;

				transform.localScale = new Vector3(0.2f,0.2f,0.2f);

				// Bosses start with bossCounter2 = 1, so they strafe right until the first re-pick
				// after 181 frames.
				bossCounter1 = 0;
				bossCounter2 = 1;

				cost = 20;
			break;

			case 12:
				maxhp = 500;
				defaultMoveSpd = 0.01f;
				atkInterval = 500;

				bossCounter1 = 0;
				bossCounter2 = 1;

				cost = 30;
			break;

			case 13:
				maxhp = 1000;
				defaultMoveSpd = 0.025f;
				atkInterval = 1000;

				bossCounter1 = 0;
				bossCounter2 = 1;

				cost = 30;
			break;
			
			case 14:
				maxhp = 1000;
				defaultMoveSpd = 0.01f;
				atkInterval = 240;

				bossCounter1 = 0;
				bossCounter2 = 1;

				cost = 0;
			break;
			
			case 15:
				maxhp = 1000;
				defaultMoveSpd = 0.015f;
				atkInterval = 500;

				bossCounter1 = 0;
				bossCounter2 = 1;

				cost = 50;
			break;
			
			case 16:
				maxhp = 2000;
				defaultMoveSpd = 0.02f;
				atkInterval = 500;

				bossCounter1 = 0;
				bossCounter2 = 1;

				cost = 80;
			break;

		}

		hp = maxhp;
		moveSpd = defaultMoveSpd;

		// Checked every frame in Update; see bornArea.
		bornArea = systemScript.mapNum;
	
	}
	
	// Update is called once per frame
	void Update () {

		if (!systemScript.paint_isOpen && !Flags.on_event) {
			// move runs first because it applies tile damage, so the death check below sees this
			// frame's hp; the map check also follows move.
			move ();

			if (bornArea != systemScript.mapNum) {
				Destroy (gameObject);
				return;
			}

			// On death it spawns the effect, fires the event if there is one, adds cost and
			// destroys the object.
			if (hp <= 0) {
				Instantiate (deathEffect, transform.position, transform.rotation);

				if(callEventNum > 0){

					GetComponent<eventEnemyScript>().callEvent (callEventNum);

					print ("call");
				}

				Flags.maxCost += cost;

				Destroy (gameObject);
			}
				
		}
	}


	private void move(){

		// Precedence: a flight overrides a slide, and a slide overrides all AI; attack is not
		// called in either case, so the attack counter freezes.
		if (flying) {

			transform.position += flyMove;

			flyingTime--;
			if (flyingTime < 0) {
				flying = false;
			}


		} else if (slipping) {

			transform.position += slipMove;

		} else if (type < 10) {

			if (Vector3.Distance(transform.position, player.transform.position) < searchDistance) {
			
				bool searchFlag = true;

				// Inside 2.5 units every regular type except 0 strafes right instead of closing
				// in; type 0 always approaches.
				if(type != 0 && Vector3.Distance(transform.position, player.transform.position) < searchDistance/4){

					searchFlag = false;
				}

				// This LookAt aims at the player's full position, so the enemy can tilt, unlike
				// the flattened targets the bosses use.
				transform.LookAt (player.transform);

				if(searchFlag){
					if (atkIntervalCounter > atkInterval / 5) {
						transform.Translate (Vector3.forward * moveSpd);
					}
				}else{
					transform.Translate (Vector3.right * moveSpd);
				}
				
				attack ();
			}

		} else if (type == 11) {
			// Type 11 chases and attacks at any distance; the target keeps this enemy's own height
			// so it only turns around the vertical axis.
			Vector3 target = new Vector3 (player.transform.position.x, transform.position.y, player.transform.position.z);
			transform.LookAt (target);
			
			transform.Translate (Vector3.forward * moveSpd);
			
			attack ();
			
		} else if (type == 12 || type == 13) {
			
			// Types 12 and 13 never approach; they strafe sideways at any distance, with a
			// direction picked again every 181 frames.
			bossCounter1++;
			
			if(bossCounter1 > 180){
				bossCounter2 = Random.Range (0,2); 
				bossCounter1 = 0;
				print (bossCounter2);
			}
			
			Vector3 target = new Vector3 (player.transform.position.x, transform.position.y, player.transform.position.z);
			transform.LookAt (target);
			
			if(bossCounter2 == 0){
				transform.Translate (Vector3.left * moveSpd);
			}else if(bossCounter2 == 1){
				transform.Translate (Vector3.right * moveSpd);
			}
			
			attack ();
		} else if (type == 14 || type == 15) {
			if (Vector3.Distance(transform.position, player.transform.position) < searchDistance) {
				
				bool searchFlag = true;
				
				// Same as the regular branch, except the strafe threshold is one unit.
				if(type != 0 && Vector3.Distance(transform.position, player.transform.position) < searchDistance / 10){
					
					searchFlag = false;
				}
				
				Vector3 target = new Vector3 (player.transform.position.x, transform.position.y, player.transform.position.z);
				transform.LookAt (target);
				
				if(searchFlag){
					if (atkIntervalCounter > atkInterval / 5) {
						transform.Translate (Vector3.forward * moveSpd);
					}
				}else{
					transform.Translate (Vector3.right * moveSpd);
				}
				
				attack ();
			}
			
		} else if (type == 16) {
			// The counter advances even when the player is out of range.
			bossCounter1++;
			
			if(bossCounter1 > 180){
				bossCounter2 = Random.Range (0,2); 
				bossCounter1 = 0;
				print (bossCounter2);
			}
			
			if (Vector3.Distance(transform.position, player.transform.position) < searchDistance) {
				bool searchFlag = true;
				
				if(type != 0 && Vector3.Distance(transform.position, player.transform.position) < searchDistance   / 10){
					
					searchFlag = false;
				}
				
				Vector3 target = new Vector3 (player.transform.position.x, transform.position.y, player.transform.position.z);
				transform.LookAt (target);
				
				// Type 16 strafes instead of approaching, and backs straight off within one unit.
				if(searchFlag){
					
					if (atkIntervalCounter > atkInterval / 5) {
						if(bossCounter2 == 0){
							transform.Translate (Vector3.left * moveSpd);
							
						}else if(bossCounter2 == 1){
							transform.Translate (Vector3.right * moveSpd);
						}
					}
				}else{
					transform.Translate (Vector3.back * moveSpd);
				}
				
				attack ();
			}
			
		}
		
		// Comparing screen x: if the enemy is at or right of the player, setLR(0) makes
		// playerScript add a 180° turn; calling its Update here applies the facing right after
		// this frame's movement.
		Vector3 screenPos = cam.GetComponent<Camera>().WorldToScreenPoint(transform.position);	
		Vector3 playerPos = cam.GetComponent<Camera>().WorldToScreenPoint(player.transform.position);


		if(screenPos.x >= playerPos.x){
			GetComponent<playerScript>().setLR(0);
		}else{
			GetComponent<playerScript>().setLR(1);
		}

		GetComponent<playerScript>().Update();

		int x = (int)(transform.position.x+0.5f);
		int z = (int)(transform.position.z+0.5f);

		// Tile effects only apply inside the map bounds; off the map the speed is left as it was and
		// a slide ends.
		if (x >= 0 && x < systemScript.mapX && z >= 0 && z < systemScript.mapZ) {
			
			int tt = systemScript.tiles [x, z].GetComponent<tileScript>().getTileType();
			int[] types = systemScript.tiles[x, z].GetComponent<tileScript>().getTypes();
			bool baseIsEffective = systemScript.tiles [x, z].GetComponent<tileScript>().baseIsEffective();
			int tlv = systemScript.tiles [x, z].GetComponent<tileScript>().getlevel();
			
			moveSpd = defaultMoveSpd;
			slipping = false;
			
			// Tile effects apply only while the tile object is active.
			if(systemScript.tiles[x, z].activeInHierarchy){
			
				// Layer 0 deals damage only when baseIsEffective; layers 1–3 always do, so types
				// must hold at least four entries and damage stacks across layers.
				if(baseIsEffective){
					tileDamage (types[0], tlv);
				}
				
				for(int i = 1; i<4; i++){
					if(systemScript.tiles[x, z].activeInHierarchy){
						tileDamage(types[i], tlv); 
					}
				}
				
				switch(tt){
				
					// A blocking tile resets the enemy to last frame's position; adding 200 pushes
					// bossCounter1 past 180 so a boss picks a new strafe direction on the next
					// frame.
					case 1:
					transform.position = beforeP;
					bossCounter1 = bossCounter1 + 200;
					break;

					case 3:

						// Type 3 ignores slowing; for others, e.g. 0.01 at level 2 becomes 0.0025.
						if (type != 3) {
							switch (tlv) {
						
							case 1:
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
						}

					break;
				
					case 5:
					// A launch needs movement this frame and no flight already running; the last
					// step is turned by a random yaw and repeated for each frame of flight. Types
					// 5 and 13 are immune.
					if (type != 5 && type != 13 && beforeP != transform.position && !flying) {
							flying = true;
							flyingTime = 10 * tlv;
						
							Vector3 direction = transform.position - beforeP;
							flyMove = Quaternion.Euler (0, Random.Range (0f, 360f), 0) * direction;
							
					}
					break;
				
					case 6:
					// A slide repeats this frame's step every frame; types 6, 14 and 15 are
					// immune.
					if (type != 6 && type != 14 && type != 15 && beforeP != transform.position) {
							slipping = true;
							
							slipMove = transform.position - beforeP;
					}
					break;
				
				
				}
			}
			
			switch(type){
			
			case 0:
				// Type 0 calls reduceLayer once each time it enters a new cell.
				if(beforeX != x || beforeY != z){
					systemScript.tiles[x, z].GetComponent<tileScript>().reduceLayer();
				}
			break;
			
			}
			
			// Updated only inside the map, while beforeP below is updated on every frame after any
			// reset.
			beforeX = x;
			beforeY = z;
		} else {
			slipping = false;
		}
		
		beforeP = transform.position;
				
	}
	
	private void attack (){
		// attack is called only from move's AI branches, so the counter stops while the player is
		// out of range.
		atkIntervalCounter++;
		
		if (type < 10) {
			// A regular enemy fires once the counter exceeds the interval, i.e. every atkInterval
			// + 1 calls (241 for type 2); types 0 and 1 spawn nothing.
			if (atkIntervalCounter > atkInterval) {
				atkIntervalCounter = 0;
				
				switch (type) {
				
				case 2:
					GameObject missile2 =  Instantiate (attackObj, transform.position, transform.rotation);
					missile2.transform.LookAt (player.transform.position);
					// The aimed rotation is passed to the projectile's enemyAttackScript.
					missile2.GetComponent<enemyAttackScript> ().setdefaultR (missile2.transform.rotation);
					break;
				case 3:
					GameObject Lgun =  Instantiate (attackObj, transform.position, transform.rotation);
					Lgun.transform.Rotate (90, 0, 0);
					break;
				
				case 4:
					GameObject kagi =  Instantiate (attackObj, transform.position, transform.rotation);
					kagi.transform.LookAt (player.transform.position);
					kagi.GetComponent<enemyAttackScript> ().setdefaultR (kagi.transform.rotation);
					break;
				case 5:
					GameObject missile5 =  Instantiate (attackObj, transform.position, transform.rotation);
					missile5.transform.LookAt (player.transform.position);
					missile5.GetComponent<enemyAttackScript> ().setdefaultR (missile5.transform.rotation);
					break;
				
				case 6:
					Instantiate (attackObj, transform.position, transform.rotation);
					break;
				
				case 7:
					Instantiate (attackObj, transform.position, transform.rotation);
					break;
				
				}
			}
		} else if (type == 11) {
			// Type 11 fires attackObj, tipped 90° about x, every 901 calls, and between those an
			// aimed attackObj2 every 90 calls, including call 900.
			if (atkIntervalCounter > atkInterval) {
				
				GameObject lgun =  Instantiate (attackObj, transform.position, transform.rotation);
				lgun.transform.Rotate (90, 0, 0);
				atkIntervalCounter = 0;
			} else if (atkIntervalCounter % 90 == 0) {
				GameObject missile = Instantiate (attackObj2, transform.position, transform.rotation);
				
				missile.transform.LookAt (player.transform.position);
				missile.GetComponent<enemyAttackScript> ().setdefaultR (missile.transform.rotation);
			}
		} else if (type == 12) {
			
			// Type 12 spawns an unaimed attackObj2 at each reset and an aimed attackObj at 150,
			// 300 and 450.
			if (atkIntervalCounter > atkInterval) {
				
				Instantiate (attackObj2, transform.position, transform.rotation);
				atkIntervalCounter = 0;
			} else if (atkIntervalCounter % 150 == 0) {
				GameObject missile = Instantiate (attackObj, transform.position, transform.rotation);
				
				missile.transform.LookAt (player.transform.position);
				missile.GetComponent<enemyAttackScript> ().setdefaultR (missile.transform.rotation);
			}
		} else if (type == 13) {
			
			// Type 13 fires one aimed shot at 1001; multiples of 300 are checked first and give
			// four shots 90° apart, while 150, 450 and 750 give three shots spread ±15°.
			if (atkIntervalCounter > atkInterval) {
				
				GameObject missile1 = Instantiate (attackObj, transform.position, transform.rotation);
				
				missile1.transform.LookAt (player.transform.position);
				missile1.GetComponent<enemyAttackScript> ().setdefaultR (missile1.transform.rotation);
				
				
				atkIntervalCounter = 0;
			} else if (atkIntervalCounter % 300 == 0) {

				GameObject missile2 = Instantiate (attackObj2, transform.position, transform.rotation);
				
				missile2.transform.LookAt (player.transform.position);
				missile2.GetComponent<enemyAttackScript> ().setdefaultR (missile2.transform.rotation);


				GameObject missile3 = Instantiate (attackObj2, transform.position, transform.rotation);
				
				missile3.transform.LookAt (player.transform.position);
				missile3.transform.Rotate (0, 90, 0);
				missile3.GetComponent<enemyAttackScript> ().setdefaultR (missile3.transform.rotation);

				GameObject missile4 = Instantiate (attackObj2, transform.position, transform.rotation);
				
				missile4.transform.LookAt (player.transform.position);
				missile4.transform.Rotate (0, 180, 0);
				missile4.GetComponent<enemyAttackScript> ().setdefaultR (missile4.transform.rotation);

				GameObject missile5 = Instantiate (attackObj2, transform.position, transform.rotation);
				
				missile5.transform.LookAt (player.transform.position);
				missile5.transform.Rotate (0, 270, 0);
				missile5.GetComponent<enemyAttackScript> ().setdefaultR (missile5.transform.rotation);
			
				 

			} else if (atkIntervalCounter % 150 == 0) {

				GameObject missile2 = Instantiate (attackObj2, transform.position, transform.rotation);
				
				missile2.transform.LookAt (player.transform.position);
				missile2.GetComponent<enemyAttackScript> ().setdefaultR (missile2.transform.rotation);

				GameObject missile3 = Instantiate (attackObj2, transform.position, transform.rotation);
				
				missile3.transform.LookAt (player.transform.position);
				missile3.transform.Rotate (0, -15, 0);
				missile3.GetComponent<enemyAttackScript> ().setdefaultR (missile3.transform.rotation);

				GameObject missile4 = Instantiate (attackObj2, transform.position, transform.rotation);
				
				missile4.transform.LookAt (player.transform.position);
				missile4.transform.Rotate (0, +15, 0);
				missile4.GetComponent<enemyAttackScript> ().setdefaultR (missile4.transform.rotation);

			}
		} else if (type == 14) {
			
			// With an interval of 240, type 14 fires at 120 and 240, turned 120° and 240° from the
			// aim, then an unaimed attackObj2 at 241.
			if (atkIntervalCounter > atkInterval) {
				
				Instantiate (attackObj2, transform.position, transform.rotation);
				atkIntervalCounter = 0;
			} else if (atkIntervalCounter % 120 == 0) {
				GameObject missile = Instantiate (attackObj2, transform.position, transform.rotation);
				
				missile.transform.LookAt (player.transform.position);
				missile.transform.Rotate(0, atkIntervalCounter, 0);
				missile.GetComponent<enemyAttackScript> ().setdefaultR (missile.transform.rotation);
			}
		} else if (type == 15) {
			// Type 15 fires a burst at 30, 60 and 90, then waits until the reset at 501.
			if (atkIntervalCounter > atkInterval) {

				atkIntervalCounter = 0;
			} else if (atkIntervalCounter % 30 == 0 && atkIntervalCounter < 100) {
				GameObject missile = Instantiate (attackObj2, transform.position, transform.rotation);
				
				missile.transform.LookAt (player.transform.position);
				missile.GetComponent<enemyAttackScript> ().setdefaultR (missile.transform.rotation);
			}
		} else if (type == 16) {
			
			// Only the first call sees 1, since resets go to 2. Both spawns use the prefab's own
			// height.
			if (atkIntervalCounter == 1) {
				
				Instantiate (attackObj2, new Vector3 (transform.position.x, attackObj2.transform.position.y, transform.position.z), transform.rotation);
			}
			
			
			if (atkIntervalCounter > atkInterval) {
				atkIntervalCounter = 2;
			} else if (atkIntervalCounter % 120 == 0) {
				Instantiate (attackObj, new Vector3 (transform.position.x, attackObj.transform.position.y, transform.position.z), transform.rotation);
			}
		}
	}
	
	private void tileDamage(int tt, int tlv){
		// Each call changes hp by the layer type, scaled by tile level, e.g. type 7 at level 2
		// takes 6 hp from type 3 each frame. Type 2 gains a flat 1 on tile type 2.
		switch (tt) {
		
			case 2:
				if(type == 2){
					hp = hp+1;
				}else if(type == 4 || type == 6) {
					hp = hp - (2 * tlv);
				}else{
					hp = hp - (1 * tlv);
				}
			break;

			case 3:
				if(type == 2 || type == 12){

					hp = hp - (2 * tlv);
				}else if(type == 3 || type == 6) {

					hp = hp + (1 * tlv);
				}
			break;

			case 4:
				if(type == 4){
					hp = hp + (1 * tlv);
				}
			break;

			case 7:
				// Types 7 and 16 take no damage from tile type 7.
				if(type == 7 || type == 16){
					
				}else if(type == 3){
					hp = hp - (3 * tlv);
				}else if(type == 2){
					hp = hp - (1 * tlv);
				}else {
					hp = hp - (2 * tlv);
				}
			break;
		}
		
		hpLimitter();
		setHpBar();
	}

	private void hpLimitter(){
		if(hp < 0){
			hp = 0;
		}else if(hp > maxhp){
			hp = maxhp;
		}
	}

	private void setHpBar(){
		// Scales the bar to hp / maxhp * 12, e.g. 60 of 120 gives 6.
		hpBar.transform.localScale = new Vector3((float)hp / maxhp * maxHpWidth, hpBar.transform.localScale.y , hpBar.transform.localScale.z);
	}

	void OnTriggerStay (Collider other){
		// On each physics step while touching a collider tagged Player, a type 0 enemy calls
		// setHp(1) on that object's cameraBaseScript.
		if (type == 0 && other.gameObject.tag == "Player") {
			other.gameObject.GetComponent<cameraBaseScript>().setHp (1);
		
		}
	}

}
