/*
 * Runs a tile-painting game scene. It builds a grid of tile objects from a comma-separated map
 * text and lets the player paint up to seven 7-by-7 pattern layers in a paint window. A chosen
 * layer can then be applied to the tiles around the player. Start calls start2, whose steps depend
 * on each other's results. The static paintPallet array holds every layer's cells as color indices
 * and feeds the paint window, layer thumbnails, tile overlay, cost total and PlayerPrefs. Update
 * handles painting clicks while the paint window is open. Otherwise, outside events, it drives the
 * overlay, recharge bars and spell animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class systemScript : MonoBehaviour {

	public GameObject tile, player;
	bool init = false;

	public TextAsset txt001;
	public TextAsset[] maps;
	public static int mapNum;
	public GameObject field;

	public GameObject statusBtn, paintWindow, paintTile;
	public Material[] tileMat = new Material[8];
	public static bool paint_isOpen = false;
	public static int paintLevel = 4;
	/// <summary>
	/// One code per map cell: the tens digit picks a color index and the ones digit a level, so 23
	/// means color 2 at level 3.
	/// </summary>
	int[,] tileType;
	public GameObject costText;

	int ptWidth = 60;
	public GameObject colorPalletBase;
	public GameObject[] colorPallet;
	Color[] color = new Color[8];
	public GameObject paintPageText;
	public GameObject selectedColor;
	Vector3 sCp = new Vector3 (15, -15, 0);
	public GameObject[,] paintTiles = new GameObject[7, 7];
	public static int[,,] paintPallet = new int[7, 7, 7];
	int paintPageNum;
	int selectedC;
	public GameObject selectedFrame;
	float framePos;
	public GameObject layerBase, layer;
	public GameObject[] layers;

	public GameObject layerBar;
	public GameObject[] layerBars;
	/// <summary>
	/// Per-layer recharge counters in frames, refilled to maxLayerBarPoint; a layer can only be
	/// applied once its counter has reached 0.
	/// </summary>
	int[] layerBarPoint = new int[7];
	int maxLayerBarPoint = 300;
	int maxLayerBarWidth = 100; 

	public int selectedLayer;

	public GameObject staff;
	float staffY, staffY2;
	public GameObject masicEffect;
	int masicTime=0;
	bool usingMasic = false;

	public static GameObject[,] tiles = new GameObject[20, 20];
	public static int mapX = 20, mapZ = 20;
	public static int updateArea = 7;

	public static GameObject events;
	TextAsset serifs;
	void Start() {
		for (int i = 0; i < 8; i++){
			Flags.usableColor[i] = false;
			Flags.colorExist[i] = false;
		}
		Flags.usableColor [0] = true;
		Flags.usableColor [1] = true;
		Flags.usableColor [2] = true;
		paintLevel = 2;
		Flags.colorExist [0] = true;
		Flags.colorExist [1] = true;
		Flags.colorExist [2] = true;
		mapNum = 45;
		// The saved branch loads before start2 so that mapping reads the restored story and
		// mapNum.
		if (PlayerPrefs.HasKey ("story") && PlayerPrefs.GetInt ("story") != 0) {
			dataload ();
			start2 ();
		} else {
			start2 ();
			field.SetActive (false);
			player.transform.FindChild("Main Camera").GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;
			Flags.story = 0;
			events.GetComponent<Flags> ().events (0);
		}
		//event呼び出し

		openPaintView ();
		// Opening and then closing the paint view runs its setup and leaves the window hidden,
		// with thumbnails refreshed and patterns saved; layerClickReset then leaves no layer
		// selected.
		closePaintView ();
		layerClickReset ();
	}

	void start2() {
		// Order matters: setPaintView fills the color table that initPaintedLayers reads, load
		// fills paintPallet before thumbnails are colored, and events is looked up here because
		// Start's new-game branch uses it right after this returns.
		mapping ();
		mapInit ();
		setPaintView();
		load ();
		initPaintedLayers ();
		closePaintView ();
		setMasicParam ();
		events = GameObject.Find ("texts");
	}

	void Update () {
		if (paint_isOpen) {
			paint ();
		} else {
			if (!Flags.on_event) {
				layerViewing();
				updateLayerPoint();
				if (usingMasic) {
					masicUseEffect ();
				}
			}
		}
		// setAllState runs once, on the first frame, after Start has created every tile.
		if (init == false) {
			setAllState();
			init = true;
		}
	}

	public Material getMat(int n) {
		return tileMat [n];
	}

	public Color getcol(int n) {
		return color [n];
	}

	void paint() {
		selectedColor.transform.position = Input.mousePosition+sCp;
		if (Input.GetMouseButtonDown (0)) {
			// Clicks below or left of the grid's lower-left edge are ignored, so the division
			// below never gets a negative numerator; both axes use Screen.width / 8, matching tile
			// placement in setPaintView.
			if (Input.mousePosition.x < (Screen.width / 8 - ptWidth / 2) || Input.mousePosition.y < (Screen.width / 8 - ptWidth / 2)) {
				return;
			}
			// Tile i is placed at Screen.width / 8 + ptWidth * i, and the half-width offset makes
			// each cell span 30 pixels either side; on an 800-pixel-wide screen, x = 125 gives
			// (125 - 100 + 30) / 60 = 0 and x = 135 gives 1.
			int x = ((int)Input.mousePosition.x - Screen.width / 8 + ptWidth / 2) / ptWidth, y = ((int)Input.mousePosition.y - Screen.width / 8 + ptWidth / 2) / ptWidth;
			if (checkPaintArea(x,y) && paintTiles[x,y].activeInHierarchy) {
				// Color 0 is always allowed; another color passes only if swapping out the cell's
				// current cost keeps the total within maxCost, e.g. total 10, max 12, old cell
				// cost 1, new cost 3 gives 12 and passes.
				if (selectedC == 0 || Flags.costs[selectedC] - Flags.costs[paintPallet [paintPageNum, x, y]] + Flags.cost <= Flags.maxCost) {
					paintTiles [x, y].GetComponent<Image> ().color = color [selectedC];
					paintPallet [paintPageNum, x, y] = selectedC;
					// Editing a layer restarts its recharge from full.
					layerBarPoint [paintPageNum] = maxLayerBarPoint;
					calcCost ();
				}
			}
		}
	}

	public void setAllState() {
		for (int i = 0; i < mapX; i++) {
			for (int j = 0; j < mapZ; j++) {
				tiles [i, j].GetComponent<tileScript>().Start();
				// For code 23 the tile gets material 2, level 3 and type 2, and is hidden while
				// color 2 is not in Flags.colorExist.
				int colType = tileType [i, j] / 10;
				if (!Flags.colorExist[colType]){
					tiles[i,j].SetActive(false);
				} else {
					tiles[i,j].SetActive(true);
				}
				tiles [i, j].GetComponent<Renderer> ().material = tileMat [colType];
				tiles [i, j].GetComponent<tileScript> ().setLevel (tileType [i, j] % 10);
				tiles [i, j].GetComponent<tileScript> ().setType (colType);
			}
		}
	}

	public void mapping(){
		string[] a=null;
		if (Flags.story == 0) {
			a = txt001.text.Split ('\n');
		} else {
			mapX = 20;
			mapZ = 20;
			a = maps [mapNum].text.Split ('\n');
		}
		tileType = new int[mapX, mapZ];
		// Text line i fills row z = mapX - i - 1, so on a 20-wide map the first line becomes row
		// 19; comma field j becomes column x = j.
		for (int i = 0; i<a.Length; i++) {
			string[] b = a[i].Split(',');
			for(int j = 0; j<b.Length; j++){
				tileType[j,mapX-i-1]=int.Parse(b[j]);
			}
		}
	}

	public void mapInit(){
		for (int i=0; i<mapX; i++) {
			for(int j=0; j<mapZ; j++){
				Vector3 pos = new Vector3(i,-0.4f,j);
				tiles[i,j]=Instantiate (tile, pos, transform.rotation);
			}
		}
	}

	void initPaintedLayers() {
		layers = new GameObject[7];
		for (int i=0; i<7; i++) {
			layers[i] = new GameObject();
			framePos = 110;
			layers[i].transform.localPosition = new Vector2(framePos*i+50,38);
			layers[i].transform.SetParent(layerBase.transform);
			layers[i].name ="layer"+i;
			layers[i].AddComponent(typeof(Button));
			// Copying i into j gives each button's listener its own index; capturing the shared
			// loop variable would make every button pass 7.
			int j = i;
			UnityEngine.Events.UnityAction action = ()=>{
				layerClicked(j);
			};
			layers[i].GetComponent<Button>().onClick.AddListener(action);

			layerBars[i]=Instantiate(layerBar, new Vector2(layers[i].transform.position.x-16,layers[i].transform.position.y-20), transform.rotation);
			layerBars[i].transform.SetParent(layers[i].transform);
			layerBarPoint[i] = maxLayerBarPoint;

			for (int k=0; k<7; k++) {
				for(int l=0; l<7; l++){
					GameObject pt=Instantiate(paintTile, new Vector2(0, 0), transform.rotation);
					pt.GetComponent<Image>().color = color[paintPallet[i,k,l]];
					pt.transform.SetParent(layers[i].transform);
					pt.transform.localScale *= 44f / 223;
					pt.transform.position = layers[i].transform.position + new Vector3(100f / 7 * k*0.8f, 100f / 7 * l*0.8f, 0);
					pt.name = k + "" + l ;
					// Thumbnails start with only the central 3-by-3 cells shown; setPaintedLayers
					// later widens this to match paintLevel.
					if (k < 2 || 4 < k || l < 2 || 4 < l) {
						pt.SetActive(false);
					} else {
						pt.SetActive(true);
					}
				}
			}
			// Only the first paintLevel layers are shown, e.g. paintLevel 2 keeps layers 0 and 1.
			if (i >= paintLevel) {
				layers [i].SetActive (false);
			}
		}
		selectedLayer = 0;
		selectedFrame.SetActive(false);
	}

	void setPaintedLayers() {
		for (int i=0; i<7; i++) {
			for (int j=0; j<7; j++) {
				for (int k=0; k<7; k++) {
					// Children are found by the "layer" + i and k + "" + l names given in
					// initPaintedLayers.
					GameObject g = layerBase.transform.FindChild("layer"+i).FindChild(j+""+k).gameObject;
					g.GetComponent<Image>().color = color[paintPallet[i,j,k]];
					// Size tiers: paintLevel 6 or more shows all 7-by-7 cells, 4 or 5 shows
					// indices 1 to 5, lower shows 2 to 4.
					if (paintLevel >= 6) {
						g.SetActive (true);
					} else if (paintLevel >= 4) {
						if (j < 1 || 5 < j || k < 1 || 5 < k) {
							g.SetActive (false);
						} else {
							g.SetActive (true);
						}
					} else {
						if (j < 2 || 4 < j || k < 2 || 4 < k) {
							g.SetActive (false);
						} else {
							g.SetActive (true);
						}
					}
				}
			}
			if (i >= paintLevel) {
				layers [i].SetActive (false);
			} else {
				layers [i].SetActive (true);
			}
		}
	}

	void updateLayerPoint() {
		//最大値ではなく，最初の長さから差し引いていく方式
		for (int i=0; i<7; i++) {
			layerBarPoint[i] --;
			if (layerBarPoint [i] < 0) {
				layerBarPoint [i] = 0;
			}
			// Width is the remaining fraction of maxLayerBarWidth, e.g. 150 of 300 frames left
			// gives 50; it drops by one each frame while the paint view is closed and no event
			// runs.
			layerBars[i].GetComponent<RectTransform> ().sizeDelta = new Vector2((float)layerBarPoint[i]/maxLayerBarPoint * maxLayerBarWidth, layerBars[i].GetComponent<RectTransform> ().rect.height);
		}
	}

	void setPaintView(){//Image形式で色を扱う。
		color [0] = new Color (1f, 1f, 1f, 0.5f);
		color [1] = new Color (0.4f, 0.4f, 0.4f, 1f);
		color [2] = new Color (1f, 0.4f, 0.4f, 1f);
		color [3] = new Color (0.3f, 0.7f, 1f, 1f);
		color [4] = new Color (0f, 0.8f, 0.2f, 1f);
		color [5] = new Color (0.8f, 0.7f, 1f, 1f);
		color [6] = new Color (0.9f, 1f, 1f, 1f);
		color [7] = new Color (0.9f, 0.9f, 0f, 1f);
		for (int i=0; i<8; i++) {
			colorPallet [i].SetActive (false);
		}
		for (int i=0; i<=7; i++) {
			colorPallet [i].SetActive(true);
			colorPallet [i].GetComponent<Image> ().color = color [i];
		}
		for (int i=0; i<7; i++) {
			for(int j=0; j<7; j++){
				paintTiles[i,j]=Instantiate (paintTile,new Vector2(Screen.width/8+ptWidth*i, Screen.width/8+ptWidth*j), transform.rotation);
				paintTiles[i,j].transform.SetParent(paintWindow.transform);
				paintTiles[i,j].SetActive(false);
			}
		}
		// Only the central 3-by-3 paint tiles start active, and cell (3,3) stays hidden at every
		// size.
		for(int i=2; i<5; i++){
			for(int j=2; j<5; j++){
				paintTiles[i,j].SetActive(true);
			}
		}
		paintTiles [3, 3].SetActive (false);
		paintPageNum = 0;
	}

	void load() {
		for (int i=0; i<7; i++) {
			for (int j=0; j<7; j++) {
				for (int k=0; k<7; k++) {
					paintPallet [i,j,k] = 0;
				}
			}
		}
		// Saved patterns are read only when this first key exists, which savePaint writes together
		// with all others; otherwise every cell stays 0.
		if (PlayerPrefs.HasKey ("paintPallet000")) {
			for (int i=0; i<7; i++) {
				for (int j=0; j<7; j++) {
					for (int k=0; k<7; k++) {
						// Each index is one digit, so every cell gets its own key, e.g.
						// "paintPallet352".
						string palletName = "paintPallet"+i+""+j+""+k;
						paintPallet[i,j,k] = PlayerPrefs.GetInt(palletName);
					}
				}
			}
		}
		paintPageNum = 0;
		setPaintPageText ();
	}

	void savePaint() {
		//一般的な環境で保存
		for (int i=0; i<7; i++) {
			for (int j=0; j<7; j++) {
				for (int k=0; k<7; k++) {
					string palletName = "paintPallet"+i+""+j+""+k;
					PlayerPrefs.SetInt(palletName,paintPallet[i,j,k]);
				}
			}
		}
	}

	public void openPaintView() {
		statusBtn.SetActive (false);
		paintWindow.SetActive (true);
		paint_isOpen = true;
		selectedColor.SetActive (true);
		selectedC = 0;
		setcolor (selectedC);
		layerBase.SetActive (false);
		setPaintedColors ();
		paintPageNum = selectedLayer;
		// selectedLayer is -1 after layerClickReset, so the page falls back to the first layer.
		if (paintPageNum < 0) {
			paintPageNum = 0;
		}
		changePage ();
		for (int i = 0; i < 8; i++) {
			if (Flags.usableColor [i]) {
				colorPallet [i].SetActive (true);
			} else {
				colorPallet [i].SetActive (false);
			}
		}
		if (paintLevel >= 6) {
			for (int i=0; i<7; i++) {
				for (int j=0; j<7; j++) {
					paintTiles [i, j].SetActive (true);
				}
			}
		} else if (paintLevel >= 4) {
			for (int i=1; i<6; i++) {
				for(int j=1; j<6; j++){
					paintTiles[i,j].SetActive(true);
				}
			}
		} else {
			for(int i=2; i<5; i++){
				for(int j=2; j<5; j++){
					paintTiles[i,j].SetActive(true);
				}
			}
		}
		paintTiles [3, 3].SetActive (false);
		// Recoloring again is needed because setPaintedColors only touches active tiles, and the
		// tier above may have just activated more.
		setPaintedColors ();
		calcCost ();
	}

	void calcCost() {
		Flags.cost = 0;
		for (int i=0; i<7; i++) {
			for (int j=0; j<7; j++) {
				for (int k=0; k<7; k++) {
					// Sums Flags.costs over every cell of all seven layers, including layers at or
					// beyond paintLevel.
					Flags.cost += Flags.costs[paintPallet[i,j,k]];
					costText.GetComponent<Text>().text = Flags.cost + "/" + Flags.maxCost;
				}
			}
		}
	}

	public void closePaintView() {
		statusBtn.SetActive (true);
		paintWindow.SetActive (false);
		paint_isOpen = false;
		selectedColor.SetActive (false);
		layerBase.SetActive (true);
		setPaintedLayers ();
		savePaint ();
	}
	
	public void setcolor(int n) {
		selectedColor.GetComponent<Image> ().color = color [n];
		selectedC = n;
	}

	bool checkPaintArea(int x, int y) {
		if (0 <= x && x < 7 && 0 <= y && y < 7) {
			return true;
		} else {
			return false;
		}
	}

	public void beforePage() {
		paintPageNum --;
		if (paintPageNum < 0) {
			// Pages wrap within the usable layers: with paintLevel 2, going back from page 0 gives
			// page 1, and nextPage from 1 gives 0.
			paintPageNum = paintLevel-1;
		}
		changePage ();
	}

	public void nextPage() {
		paintPageNum ++;
		if (paintPageNum > paintLevel-1) {
			paintPageNum = 0;
		}
		changePage ();
	}

	void changePage() {
		setPaintPageText ();
		setPaintedColors ();
	}

	void setPaintPageText() {

		paintPageText.GetComponent<Text> ().text = "No."+(paintPageNum+1);
	}

	void setPaintedColors(){
		for (int i=0; i<7; i++) {
			for (int j=0; j<7; j++) {
					if(paintTiles [i, j].activeInHierarchy){
					     paintTiles [i, j].GetComponent<Image> ().color = color [paintPallet [paintPageNum, i, j]];
					}
			}
		}
	}


	void layerViewing(){
		// Adding 0.5 before truncating rounds non-negative coordinates to the nearest tile index.
		int x = (int)(player.transform.position.x + 0.5f);
		int z = (int)(player.transform.position.z + 0.5f);
		if (selectedLayer >= 0) {
			// Clears overlays from 7 tiles behind to 6 ahead of the player, covering where last
			// frame's 7-by-7 window could have been drawn.
			for (int i=x-updateArea; i<x+updateArea; i++) {
				for(int j=z-updateArea; j<z+updateArea; j++){
					if(onArea(i,j)){
						tiles[i,j].transform.FindChild("layerPannel").gameObject.SetActive(false);
					}
				}
			}
			for (int i=0; i<7; i++) {
				for (int j=0; j<7; j++) {
					// Layer cell (i,j) maps to tile (x - 3 + i, z - 3 + j), centering the pattern
					// on the player; at (10,10), cell (0,0) lands on tile (7,7). Color-0 cells and
					// cells off the map show nothing.
					int a = -3+x+i;
					int b = -3+z+j;
					if(onArea(a,b) && ( paintPallet[selectedLayer,i,j] > 0)){
						tiles[a,b].transform.FindChild("layerPannel").gameObject.GetComponent<Renderer>().material.color = color[paintPallet[selectedLayer,i,j]];
						tiles[a,b].transform.FindChild("layerPannel").gameObject.SetActive(true);
					}
				}
			}
		}
	}

	public void layerClicked(int n) {
		// A second click on the already selected layer starts the spell, but only when its
		// recharge bar is empty.
		if (selectedLayer == n && selectedFrame.activeInHierarchy ) {
			if (layerBarPoint [selectedLayer] == 0) {
				usingMasic = true;
			}
		}
		selectedLayer = n;
		selectedFrame.SetActive(true);
		selectedFrame.transform.localPosition = new Vector2(layers[n].transform.localPosition.x+34,-3);
	}

	public void layerClickReset() {
		selectedFrame.SetActive(false);
		// -1 means no layer; layerViewing, turnL and turnR check for it before indexing with it.
		selectedLayer = -1;
		for (int i=0; i<mapX; i++) {
			for(int j=0; j<mapZ; j++){
				tiles[i,j].transform.FindChild("layerPannel").gameObject.SetActive(false);
			}
		}
	}

	void useLayer(){
		// Uses the same player-centered offset as layerViewing, applying only nonzero cells and
		// then refilling the layer's recharge.
		int x = (int)(player.transform.position.x + 0.5f);
		int z = (int)(player.transform.position.z + 0.5f);
		for (int i=0; i<7; i++) {
			for (int j=0; j<7; j++) {
				int a = -3+x+i;
				int b = -3+z+j;
				if(0 <= a && a<mapX && 0 <= b && b<mapZ && paintPallet[selectedLayer,i,j] > 0 ){
					tiles[a,b].GetComponent<tileScript>().setTypeLayer(paintPallet[selectedLayer,i,j]);
				}
			}
			layerBarPoint [selectedLayer] = maxLayerBarPoint;
		}
	}

	public void turnL() {
		if (selectedLayer < 0) {
			return;
		}
		int[,,] newPaintPallet = new int[7,7,7];
		for (int j=0; j<7; j++) {
			for (int k=0; k<7; k++) {
				// Old cell (j,k) moves to (6 - k, j), so (0,0) goes to (6,0) and (0,6) goes to
				// (0,0).
				newPaintPallet [selectedLayer,6-k,j] = paintPallet[selectedLayer,j,k];
			}
		}
		for (int j=0; j<7; j++) {
			for (int k=0; k<7; k++) {
				paintPallet[selectedLayer,j,k] = newPaintPallet[selectedLayer,j,k];
			}
		}
		setPaintedLayers ();
	}

	public void turnR() {
		if (selectedLayer < 0) {
			return;
		}
		int[,,] newPaintPallet = new int[7,7,7];
		for (int j=0; j<7; j++) {
			for (int k=0; k<7; k++) {
				// Opposite rotation: old (j,k) moves to (k, 6 - j), so (0,0) goes to (0,6).
				newPaintPallet [selectedLayer,k,6-j] = paintPallet[selectedLayer,j,k];
			}
		}
		for (int j=0; j<7; j++) {
			for (int k=0; k<7; k++) {
				paintPallet[selectedLayer,j,k] = newPaintPallet[selectedLayer,j,k];
			}
		}
		setPaintedLayers ();
	}

	void setMasicParam() {
		staffY = staff.transform.position.y;
		staffY2 = staff.transform.position.y + 0.4f;
		usingMasic = false;
	}

	void masicUseEffect() {
		// Frames 1 to 19 raise the staff by a twentieth of the 0.4 gap set in setMasicParam. Frame
		// 20 spawns the effect at the staff. Frame 21 returns the staff, clears the flag and
		// applies the layer.
		masicTime ++;
		if (masicTime == 21) {
			staff.transform.position = new Vector3(staff.transform.position.x,staffY,staff.transform.position.z);
			masicTime = 0;
			usingMasic = false;
			useLayer();
		} else if (masicTime == 20){
			Instantiate (masicEffect, staff.transform.position,masicEffect.transform.rotation);
		} else if (masicTime < 20){
			staff.transform.Translate(0,(staffY2-staffY)/20,0);
		}
	}

	bool onArea(int x,int y){//x,zが対象のマスの配列に含まれているかを判定
		bool on = false;
		if (0 <= x && x < mapX && 0 <= y && y < mapZ) {
			on = true;
		}
		return on;
	}

	//セーブとロードやらここから下がデータセーブ用


	public void datasave(){
		for (int i=0; i<8; i++) {
			string id = "usableColor"+i;
			int o;
			// Booleans are stored as 1 or 0; dataload treats only 1 as true, so a missing key
			// reads as false.
			if(Flags.usableColor[i]){
				o = 1;
			}else{
				o = 0;
			}
			PlayerPrefs.SetInt(id,o);
			id = "colorExist"+i;
			if(Flags.colorExist[i]){
				o = 1;
			}else{
				o = 0;
			}
			PlayerPrefs.SetInt(id,o);
		}
		PlayerPrefs.SetInt ("story", Flags.story);
		PlayerPrefs.SetInt ("maxCost", Flags.maxCost);
		PlayerPrefs.SetInt ("mapNum", mapNum);
		PlayerPrefs.SetInt ("paintLevel", paintLevel);
		int x = (int)(player.transform.position.x + 0.5f);
		int z = (int)(player.transform.position.z + 0.5f);
		// Saves x and z as whole tile indices; dataload puts the player back there, keeping its
		// current height.
		PlayerPrefs.SetInt ("n10", x);
		PlayerPrefs.SetInt ("n1", z);
		saveTextScript.playing = true;
	}

	public void dataload(){

		for (int i=0; i<8; i++) {
			string id = "usableColor"+i;
			int o;
			o = PlayerPrefs.GetInt(id);
			if(o==1){
				Flags.usableColor[i] = true;
			}else{
				Flags.usableColor[i] = false;
			}
			id = "colorExist"+i;
			o = PlayerPrefs.GetInt(id);
			if(o==1){
				Flags.colorExist[i] = true;
			}else{
				Flags.colorExist[i] = false;
			}
		}
		Flags.story = PlayerPrefs.GetInt ("story");
		Flags.maxCost = PlayerPrefs.GetInt ("maxCost");
		mapNum = PlayerPrefs.GetInt ("mapNum");
		paintLevel = PlayerPrefs.GetInt ("paintLevel");
		GameObject.Find("Player").transform.position = new Vector3 (PlayerPrefs.GetInt ("n10"), GameObject.Find ("Player").transform.position.y, PlayerPrefs.GetInt ("n1"));
		// Story stage 2 or later shows the field with a skybox; earlier stages hide it and clear
		// the camera to a solid color.
		if (Flags.story >= 2){
			field.SetActive(true);
			player.transform.FindChild("Main Camera").GetComponent<Camera>().clearFlags = CameraClearFlags.Skybox;

		}else{
			field.SetActive(false);
			player.transform.FindChild("Main Camera").GetComponent<Camera>().clearFlags = CameraClearFlags.SolidColor;

		}
		print ("load");
	}

	/// <summary>
	/// Ends the app.
	/// </summary>
	public void end(){
		Application.Quit ();
	}
}
