using UnityEngine;

public class tileScript : MonoBehaviour {
	private GameObject system;

	public GameObject[] layerTiles;

	//元素効果
	private int finalType;   //最終的に効果を出す属性
	private int	baseLevel;    //底となる属性の強さ
	private int finalLevel;  //最終的な属性の強さ
	private bool baseActive; //演算において底属性が有効か

	//プレハブ
	public GameObject[] stone; //stone[n]はレベルnの岩
	public GameObject fire;
	public GameObject water;
	public GameObject[] wood; //wood[n]はレベルnの森
	public GameObject[] wind; //wind[n]はレベルnの風
	public GameObject thunder;

	//時間
	private int timer; //マイナス時は効果発動を無効化

	//属性番号:0-空,1-岩,2-炎,3-水,4-森,5-風,6-光,7-雷
	private int[] types = new int[4];


	public void Start () {
		//初期設定
		system = GameObject.Find("system");
			
		baseLevel = 1;
		finalLevel = baseLevel;
		
		for(int i=0;i<4;i++){types[i]=-1;}//空！

		for(int n=0;n<3;n++){layerTiles[n].SetActive(false);}
		finalType = -1;
		for(int n=0;n<3;n++){stone[n].SetActive(false);} //岩のオブジェクro消す
		transform.FindChild("layerPannel").gameObject.SetActive(false); //レイヤータイル消す

		timer = 0;
	}
	
	void Update () {
		updatePublic (); //効果発動
	}

	private void updatePublic(){	//アクティブに動作するモノ
		timer++;

		// Reactions are evaluated once every 121 frames. Handlers that set timer negative (water
		// or wind on rock) add a longer wait before the next evaluation.
		if(timer>120){
			timer=0;
			updateTile();
		}

		//炎が移動
		switch(types[0]){
			case 2:
				fire.transform.Rotate (0.0f,0.1f,1.0f);
				break;
			default:
				break;
		}

	}//アクティブに動作するモノ

	private void updateTile(){	//タイル更新演算
		// Handlers clear this when a reaction cancels the base element. It is read after the loop
		// to decide whether the base effect is shown.
		baseActive = true;   //一旦有効とする
		
		//最終属性の抽出（効果の生成、非効果、異常）各属性毎に個別に演算
		switch(types[0]){
			case 0:	//空
				resetEffects();  //effectリセット
				setFinalState();  //最終効果属性、最終効果レベル判定と書き込み
				
				//属性の生成
				for(int n=1;n<4;n++){
					setEffects(types[n]);
				}
				break;
			
			case 1:	//土属性
				break;
				
			case 2:	//火属性
				resetEffects();  //effectリセット
				
				//効果の有効性演算
				for(int n=1;n<4;n++){
					// Most handlers stop at the first reacting layer with break. Layers above it
					// keep their type for this tick and skip setEffects until setLayerColors
					// redraws them.
					if (types[n]==1){ //岩は消える
						types[n]=-1; //属性削除
						timer +=60; //追加効果時間
						baseActive = false; //底属性無効化
						break;
					}else if (types[n]==3){ //水は消える
						types[n]=-1; //属性削除
						baseActive = false; //底属性無効化
						break;
					}else if (types[n]==4){ //森属性は燃える（炎になる）
						types[n]=2;
					}else if (types[n]==6){ //光属性は水に変化
						types[n]=3; //属性の変化
						baseActive = false; //底属性無効化
						break;
					}
					setEffects(types[n]);
				}
				setFinalState();  //最終的な属性と属性レベルの書き込み
				
				if(baseActive){
					setEffects(types[0]);
					fire.GetComponent<ParticleSystem>().Play();
				}else{
					fire.GetComponent<ParticleSystem>().Stop();
				}
				
				break;
			
			case 3:	//水属性
				resetEffects();  //effectリセット	
				
				//効果の有効性演算
				//水　土と水は消える
				//火　火と水は消える
				//森　水を吸う
				//風　にじみ出る（炎の残留時間マイナス）
				//雷　雨が降る
				for(int n=1;n<4;n++){
					if (types[n]==1){ //土は消える
						types[n]=-1; //属性削除
						// This is an assignment, not an addition, so any accumulated time is
						// discarded and the next update is delayed.
						timer =-120; //追加効果時間
						break;
					}else if (types[n]==2){ //火は消える
						types[n]=-1; //属性削除
					}	
					setEffects(types[n]);
				}
				setFinalState();  //最終的な属性と属性レベルの書き込み
				
				if(baseActive){
					setEffects(types[0]);
				}
				break;
				
			case 4:	//森属性
				resetEffects();  //effectリセット
				
				//効果の有効性演算
				//森　土と森は消えない!!!!!
				//岩　強くなる
				//火　火は消える
				//水　不活性化（吸われて消える）
				//風　弱くなる
				//雷　土壌を活性化
				for(int n=1;n<4;n++){
					if (types[n]==2){ //火は消える
						baseActive = false; //底属性無効化
					}else if (types[n]==3){ //水は不活性化（吸われて消える）
						types[n] = 4; //目の前の属性の変更
						break;
					}
					setEffects(types[n]);
				}
				setFinalState();  //最終的な属性と属性レベルの書き込み
				
				if(baseActive){
					setEffects(types[0]);
				}
				break;
			
			case 5:	//風属性
				resetEffects();  //effectリセット
				
				//効果の有効性演算
				for(int n=1;n<4;n++){
					if (types[n]==1){ //土は消える
						types[n]=-1; //属性削除
						timer =-180; //追加効果時間
						break;
					}else if (types[n]==3){ //水は消える
						types[n]=-1; //属性削除
						break;
					}else if (types[n]==2){ //火は消える
						types[n]=-1; //属性削除
						break;
					}else if (types[n]==7){ //風が雷を消す
						types[n]=-1; //属性削除
						break;
					}	
					setEffects(types[n]);
				}
				setFinalState();  //最終的な属性と属性レベルの書き込み
				// Wind and light show their base effect unconditionally; baseActive is not checked
				// here.
				setEffects(types[0]);				
				break;
			
			case 6:	//光属性
				resetEffects();  //effectリセット
				
				//効果の有効性演算
				for(int n=1;n<4;n++){
					if (types[n]==2){ //火は水に変化
						types[n]=3; //属性変化
						timer -= 60; //追加効果時間
						break;
					}else if(types[n]==3){ //水は光に変化
						types[n]=6; //属性の変化
						// The timer is set to 30, which brings the next update closer than a full
						// cycle.
						timer = 30; //追加効果時間
						break;
					} 
					setEffects(types[n]);
				}
				setFinalState();  //最終的な属性と属性レベルの書き込み
				setEffects(types[0]);				
				break;
				
			case 7:	//雷属性
				resetEffects();  //effectリセット
				int effectRain;
				effectRain = 0;
				
				//効果の有効性演算
				for(int n=1;n<4;n++){
					if (types[n]==1){ //土の属性は消える
						types[n]=-1; //属性削除
						break;
					}else if (types[n]==4){ //森属性を数える
						effectRain ++;
					}else if (types[n]==5){ //風属性 消滅+
						types[n]=-1; //属性削除
						timer -=60; //追加効果時間
						baseActive = false; //底属性無効化
						break;
					}else if (types[n]==3){ //水は雷にする
						types[n]=7; //属性変化
						break;
					} 
					setEffects(types[n]);
				}
				// Two or more forest layers suppress the thunder base.
				if(effectRain>=2){		baseActive = false; }//森効果二つ以上で底属性無効化
				setFinalState();  //最終的な属性と属性レベルの書き込み
				if(baseActive){		setEffects(types[0]);	}
				break;
			
			default:
				break;
		}

		// Redrawing the layer tiles also calls setEffects for each layer, so layer effects are
		// reapplied after the base effect.
		setLayerColors();
	}//タイル更新演算

	//タイプを設定（ロード時）
	public void setType (int t) {
		types[0] = t;
		finalType = types[0];
		resetEffects();
		setEffects(finalType); //設置したオブジェクトの生成
	}

	//プレイヤーからの入力によりタイルの属性を変化させた場合はtrue、失敗した場合はfalse
	public bool setTypeLayer (int n) {
		bool successed = true;
		
		// Each case checks which existing layers block the new element and may change or remove
		// layers even when placement fails. The element is only stacked if successed is still
		// true.
		switch (n){	//n属性を積む
			
			case 0: //土
				break;
				
			case 1: //岩
				// The break inside the loop only leaves that loop. Every check still runs, and a
				// failure from an earlier check is never undone.
				if(types[0]==4 && baseLevel>=2){ successed = false; } //底属性が強い森のときは不可
				for(int j=3;j>=1;j--){
					if(types[j]==2 || types[j]==3 || types[j]==4 || types[j]==5 || types[j]==6 || types[j]==7 ){ //岩以外の属性の上に岩は乗らない
						successed = false; 	break; 
					}
				}
				
				if(successed){
					addLayer(n);
				}
				break;
				
			case 2: //炎
				for(int j=3;j>=1;j--){
					if(types[j]==1){ //岩の上には乗れない
						successed = false; 	break; 
					}
				}
				for(int j=3;j>=1;j--){
					if(types[j]==3){ //水属性がある場合、移動失敗、水属性破壊
						types[j]=-1;
						successed = false; 	break; 
					}
				}
				for(int j=3;j>=1;j--){
					if(types[j]==4){ //森を炎に変換する
						types[j]=2; 
					}
				}
				for(int j=3;j>=1;j--){
					if(types[j]==6){ //光属性は水に変換する
						types[j]=3; 
						successed = false; 	break; 
					}
				}				
				if (types[0]==1){ //底属性に土がある場合は反映しない
					successed = false;
				}
				
				
				if(successed){
					addLayer(n);
				}	
				break;
				
			case 3: //水
				for(int j=3;j>=1;j--){
					if(types[j]==1){ //岩属性は×
						successed = false; 	break;
					}
				}
				for(int j=3;j>=1;j--){
					if(types[j]==2){ //火属性がある場合、火を消す
						types[j]=-1;
						successed = false; 	break; 
					}
				}

				if (types[0]==1){ //底属性に土がある場合は反映しない
					successed = false;
				}
				
				if(successed){
					addLayer(n);
				}
				break;
				
			case 4: //森
				if (types[0]==1){ //底属性が土なら反映しない
					successed = false;
				}
				
				for(int j=3;j>=1;j--){
					if(types[j]==1){ //土属性は×
						successed = false; 	break;
					}
				}
				
				//炎と森が隣接した場合
				for(int j=3;j>=1;j--){
					if(types[j]==2){ //炎があると森は燃えて炎になる
						// Placing forest on fire stacks a fire layer instead of forest and reports
						// failure.
						addLayer(2);
						successed = false; 	break;
					}
				}
				
				int k;
				k=0;
				for(int j=3;j>=1;j--){
					if(types[j]==4){
						k++;
					}
				}
				// finalLevel here is the value from the previous recompute, because setFinalState
				// runs only at the end.
				if(k>=1 || finalLevel>=2){ //森があれば雷属性を消す
					for(int j=3;j>=1;j--){
						if(types[j]==7){
							types[j]=-1; 
						}
					}
				}
				

				if(successed){
					addLayer(n);
				}
				break;
			
			case 5: //風
				for(int j=3;j>=1;j--){
					if(types[j]==1){ 
						successed = false; 	break;
					}
				}
				for(int j=3;j>=1;j--){
					if(types[j]==7){ 
						types[j]=-1;
						successed = false; 	break;
					}
				}				

				if (types[0]==1){ //底属性に土がある場合は反映しない
					successed = false;
				}
				
				if(successed){
					addLayer(n);
				}
				break;
				
			case 6: //光
				for(int j=3;j>=1;j--){
					if(types[j]==1){ //岩属性は×
						successed = false; 	break;
					}
				}
				if (types[0]==1){ //底属性に土がある場合は反映しない
					successed = false;
				}				
				
				for(int j=3;j>=1;j--){
					if(types[j]==2){ //炎は×（炎属性を消す）
						types[j]=-1;
						successed = false; 	break; 
					}
				}
				if(successed){
					addLayer(n);
				}
				break;
				
			case 7: //雷
				if (types[0]==1){ //底属性に土がある場合は反映しない
					successed = false;
				}else if(types[0]==3){//底属性が水なら雷属性生成（３つ追加）
				// On a water base, three thunder layers are pushed before the checks. With only
				// three slots, this replaces every layer.
				for(int i=0;i<3;i++){
					addLayer(7);
					}
				}
				
				for(int j=3;j>=1;j--){
					if(types[j]==5){ //その上に風属性は×
						types[j]=-1;
						successed = false; 	break; 
					}else if(types[j]==1){ //その上に土属性は消える
						types[j]=-1;
						break; 
					}else if(types[j]==3){ //水属性改め雷属性
						types[j] = 7;
					}
				}
				
				//森属性2つ以上で効果を成さない
				k=0;
				for(int j=3;j>=1;j--){
					if(types[j]==4){
						k++;
					}
				}
				if(k>=2) {	successed = false; 	}
				
				if(successed){
					addLayer(n);
				}
				break;
				
			default:
				break;
		}
		
		setLayerColors(); //タイルの色を決める
		// Called after setLayerColors, so the layer effects drawn above use the finalLevel from
		// before this placement.
		setFinalState(); //タイルを上畳みするので計算する
		
		return successed;
	}

	//最終属性効果の演算
	//参加属性数算出
	//レベルの作用アップ（底属性の強さかトップ属性の強さ）
	private void setFinalState(){
		// The array is indexed by element number 0..7; types of -1 or 0 are skipped.
		int[] finalTypes = new int[8]; //8属性効果の参加状況を丸め込む
		
		//0初期化
		for(int i=0;i<8;i++){
			finalTypes[i] = 0;
		}
		
		//精査
		for(int i=0;i<4;i++){
			if(types[i]>0){
								
				if(i==0){
					// The base element counts baseLevel times, so a level-3 rock base outweighs
					// two stacked fire layers (3 against 2).
					finalTypes[types[i]]+=baseLevel; //底属性は+baseLevel
				}else{
					finalTypes[types[i]]++; //属性に参加要員を足す
				}
					
			}
		}
		
		int b;
		int finalNum;
		b=0;
		finalNum=-1;
		// The strict comparison lets the lowest type number win a tie. If every count is zero,
		// finalType becomes -1.
		for(int i=0;i<8;i++){
			if(b < finalTypes[i]){
				b = finalTypes[i];
				finalNum = i;
			}
		}
		finalType = finalNum; //底属性が最終属性かもしれないし
	
	
		//属性レベルの決定では底属性はレベル×ｎにしました
		finalLevel=0;
		for(int i=0;i<4;i++){
			if(types[i]==finalType && types[i]>0){
				if(i==0){       finalLevel+=baseLevel;}
				else{         finalLevel++;}
			}
		}

		//属性レベルの制限
		if (finalLevel <= 0)
			finalLevel = 1;
		else if (finalLevel>3)
			finalLevel = 3;
	}
	
	//タイルの色を決める
	private void setLayerColors(){
		for(int i=1;i<4;i++){
			setEffects(types[i]);
			if(types[i]>0){
				layerTiles[i-1].SetActive(true);
				layerTiles[i-1].GetComponent<Renderer>().material.color = system.GetComponent<systemScript>().getcol(types[i]);
			}else{
				layerTiles[i-1].SetActive(false);
			}
		}
	}
	
	//属性の積み上げ
	private void addLayer(int n){
		// This loop fills the first empty slot; only when all three are full does the shift below
		// drop slot 1 and write n on top in slot 3.
		for(int i=1;i<4;i++){ // 空いている最初の層にnを入れる
			if(types[i]<0){
				types[i]=n;
				return;
			}
		}
		for(int i=1;i<3;i++){ // 層を一つずつ下へずらす
			types[i] = types[i+1];
		}
		types[3] = n;
	}
	
	//属性の上から消す工程
	public void reduceLayer(){
		// Clears the highest occupied layer, slot 3 first. Only one layer is cleared per call, and
		// nothing happens if all slots are empty.
		for(int i=3;i>=1;i--){
			if(types[i]>0){
				types[i] = -1;
				break;
			}
		}
	}
	
	
	//child系のオブジェクトを全て非アクティブ化する
	private void resetEffects(){
		for(int i=0;i<3;i++){	stone[i].SetActive(false);	}
		fire.GetComponent<ParticleSystem>().Stop();
		water.GetComponent<ParticleSystem>().Stop();
		wood[0].SetActive(false);
		wood[1].SetActive(false);
		for(int i=0;i<3;i++){	wind[i].SetActive(false);	}
		thunder.SetActive(false);
	}

	//属性効果の場所を決める
	//child系のオブジェクトのアクティブ化、非アクティブ化
	private void setEffects(int t){
		switch(t){
			//土地
			case 1:
				//岩のオブジェクト（効果の火力に合わせて変化）
				for(int n=0;n<3;n++){	stone[n].SetActive(false);	}
				// finalLevel is used as a 1-based index into stone, so it must stay between 1 and
				// 3 here.
				stone[finalLevel-1].SetActive(true);
				break;
			
			//炎
			case 2:
				fire.GetComponent<ParticleSystem>().Play();
				// Fire particle lifetime equals the dominant level, so one to three seconds for
				// levels 1 to 3.
				fire.GetComponent<ParticleSystem>().startLifetime = finalLevel;
				break;
			
			//水
			case 3:
				water.GetComponent<ParticleSystem>().Play();
				// Water lasts four times longer than fire at the same level: level 2 gives a
				// lifetime of 8.
				water.GetComponent<ParticleSystem>().startLifetime = finalLevel*4;
				break;
			
			//森
			case 4:
				//森オブジェクト
				if(finalLevel>=2){wood[0].SetActive(true);} 
				if(finalLevel>=3){wood[1].SetActive(true);} 
				break;
			
			//風
			case 5:
				//風属性のオブジェクトと効果を変化
				for(int n=0;n<3;n++){	wind[n].SetActive(false);	}
				// Turns on the first finalLevel wind objects. This needs finalLevel to be no more
				// than the length of wind.
				for(int n=0;n<finalLevel;n++){	wind[n].SetActive(true);	}
				break;
				
			//雷
			case 7:
				//雷属性のオブジェクトと効果を変化
				thunder.SetActive(true);
				// Integer division gives intervals of 90, 45 and 30 for levels 1, 2 and 3.
				// finalLevel is clamped to at least 1 on each recompute, so the divisor is never
				// zero after setFinalState has run.
				thunder.GetComponent<thunderScript>().setInteval(90 / finalLevel); //90フレームの割る属性レベル
				break;
				
			default:
				break;
		}
	}//属性効果の場所を決める
	
		//タイル状態の読み込み
		//タイルの最大属性レベルを変化
	public void setLevel(int l){
		// This only changes the weight of the base. finalLevel is recomputed at the next
		// setFinalState.
		baseLevel = l;
		finalLevel = baseLevel;
		
	}
	
	//getter
	public int getlevel() {
		return baseLevel;
	}

	public int getTileType() {
		return finalType;
	}
	public int getDefaultType() {
		return types[0];
	}
	public int[] getTypes() {
		// Returns the internal array itself, so callers that write to it change the tile.
		return types;
	}
	public bool baseIsEffective() {
		return baseActive;
	}
}
