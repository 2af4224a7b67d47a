/*
 * Runs the in-game HUD while the game state is GAMEPLAY. On entry it shows the guide, the selected
 * gun icon and the counters. Every frame after that it follows the scope state and answers hits on
 * the back, cover, weapon-switch, clip and medical textures. Purchases go through ClickBuy, which
 * spends coins and returns how many units were bought; updatePlayData then redraws the labels. The
 * back button, Escape, or a game over with the static bBack set all lead to DoBack. DoBack removes
 * enemies, saves bullets and switches to the menu.
 */
using UnityEngine;

public class Play : MonoBehaviour {

	public GameObject[] playObjs;
	public GameObject[] menuObjs;
	public GameObject[] storeObjs;

	public GUITexture backTexture,hideTexture,noHideTexture,medicalTexture;

	public GUITexture[] gunsTexture;
	
	public GUITexture switchTexture;
	public GUITexture clipTexture;
	
	public UILabel gunClip;
	public UILabel medicalCount;
	public UILabel coinsCount;
	
	public UILabel level;
	
	public UISlider bloodValue;
	public UILabel bloodV;
	
	public UISlider cameraFovS;
	/// <summary>
	/// Last slider value applied to the field of view; DoCameraFovS compares against it.
	/// </summary>
	float preCameraFovSV;
	
	/// <summary>
	/// Static request to return to the menu. Update acts on it only while Player.bGameOver is true,
	/// and DoBack clears it.
	/// </summary>
	public static bool bBack=false;
	
	
	bool bInit=false;
	
	//****************【新手引导】界面*************
	public GUITexture levelTexture;
	public GameObject gameDesc;
	void Start(){
		Messenger.AddListener("updatePlayData",updatePlayData);
		// Maps the slider's 0..1 range linearly onto fovmin..fovmax; for example, 0.5 lands
		// halfway between them.
		preCameraFovSV=cameraFovS.sliderValue;
		GameData.fov=cameraFovS.sliderValue*(GameData.fovmax-GameData.fovmin)+GameData.fovmin;
	}
	public void hideGameDesc(){
		gameDesc.SetActiveRecursively(false);
	}
	//******************end界面*************	
	public void updatePlayData(){
		// Shows gunBullets over gunsBulletsClip for the selected gun.
		gunClip.text=""+GameData.gunBullets[GameData.curSelectedGun]+"/"+GameData.gunsBulletsClip[GameData.curSelectedGun];
		medicalCount.text=""+GameData.medicalCount;
		coinsCount.text=""+GameData.coinCount;
		// lifeValue is on a 0..100 scale, so 100 gives a full slider value of 1.
		bloodValue.sliderValue=Player.lifeValue*0.01f;
		bloodV.text=""+Player.lifeValue+"/100";
		// The level label and icon show only in DefaultMode; the active checks avoid toggling them
		// on every call.
		if(GameData.curMode==GameMode.DefaultMode){
			if(!level.gameObject.active){
				level.gameObject.SetActiveRecursively(true);
				levelTexture.gameObject.SetActiveRecursively(true);
			}
			level.text=""+GameData.level_DefaultMode;
		}else{//自定义模式
			if(level.gameObject.active){
				level.gameObject.SetActiveRecursively(false);
				levelTexture.gameObject.SetActiveRecursively(false);
			}
		}
	}
	/// <summary>
	/// Applies a new field of view only when the slider has moved at least 0.05 since the last
	/// applied value. For example, 0.30 to 0.33 is ignored, while 0.30 to 0.36 sets fov to 0.36*37
	/// plus fovmin.
	/// </summary>
	public void DoCameraFovS(){
		if(Mathf.Abs(preCameraFovSV-cameraFovS.sliderValue)>=0.05f){
			GameData.fov=cameraFovS.sliderValue*37f+GameData.fovmin;
			preCameraFovSV=cameraFovS.sliderValue;
			Camera.mainCamera.fov=GameData.fov;
		}
	}
	/// <summary>
	/// Clears bBack first, so the game-over branch of Update does not call this again. Then it
	/// destroys every object tagged GangstersDeath or Gangsters, saves bullets, and switches to
	/// GAMEMENU and the menu page.
	/// </summary>
	private void DoBack(){
		bBack=false;
		//Destroy not finish Gangsters
		GameObject[] destroyGangsters=GameObject.FindGameObjectsWithTag("GangstersDeath");
		foreach(GameObject gb in destroyGangsters){
			Destroy(gb.gameObject);
		}
		destroyGangsters=GameObject.FindGameObjectsWithTag("Gangsters");
		foreach(GameObject gb in destroyGangsters){
			Destroy(gb.gameObject);
		}		
		
		
		GameData.saveGunBullets();
		GameData.gameState=GameState.GAMEMENU;
		switchPage(playObjs,menuObjs);
		
		gameDesc.SetActiveRecursively(false);
		
		Messenger.Broadcast("buttonClick");
	}
	/// <summary>
	/// Time of the last cover toggle; both cover textures share it for the 0.5 second debounce.
	/// </summary>
	float hideNoTime;
	void Update () {
		
		if(GameData.gameState!=GameState.GAMEPLAY){
			bInit=false;
			return;
		}
		
		// After game over, only the return request is handled and all other input is ignored.
		if(Player.bGameOver){//游戏结束
			if(bBack){
				DoBack();
			}
			return;
		}
		
		// Scope view shows the field-of-view slider and hides the switch and back buttons; the
		// active checks make each swap happen once per change.
		if(Player.bSight&&!cameraFovS.gameObject.active){
			cameraFovS.gameObject.SetActiveRecursively(true);
			switchTexture.gameObject.SetActiveRecursively(false);
			backTexture.gameObject.SetActiveRecursively(false);
			
			
		}else if(!Player.bSight&&cameraFovS.gameObject.active){
			cameraFovS.gameObject.SetActiveRecursively(false);
			switchTexture.gameObject.SetActiveRecursively(true);
			backTexture.gameObject.SetActiveRecursively(true);
		}
		
		// First GAMEPLAY frame: it resets cover and schedules the guide to hide after 8 seconds.
		// It shows the guide only for the first two entries, counting them in saved data.
		if(!bInit){
			Player.bHide=false;
			Invoke("hideGameDesc",8);
			if(GameData.showGameDescCount<2){//先缺省显示2次
				gameDesc.SetActiveRecursively(true);
				GameData.saveShowGameDescCount(GameData.showGameDescCount+1);
			}
			
			foreach(GUITexture gun in gunsTexture){
				gun.gameObject.SetActiveRecursively(false);
			}
			gunsTexture[GameData.curSelectedGun].gameObject.SetActiveRecursively(true);		
			
			updatePlayData();
			bInit=true;
		}
		
		if(Player.bHide){
			hideTexture.gameObject.SetActiveRecursively(true);
			noHideTexture.gameObject.SetActiveRecursively(false);
		}else{
			hideTexture.gameObject.SetActiveRecursively(false);
			noHideTexture.gameObject.SetActiveRecursively(true);
		}
		
		// Escape acts the same as the back button.
		if(GameData.hitGuiTexture(backTexture)||Input.GetKeyDown(KeyCode.Escape)){
			DoBack();
		}else if(GameData.hitGuiTexture(hideTexture)){
			// A second hit within 0.5 seconds of the last toggle is ignored.
			if(Time.time-hideNoTime<=0.5f)
				return;
			
			hideNoTime=Time.time;
			
			Player.bHide=!Player.bHide;
			Messenger.Broadcast("buttonClick");
			// The player object, if found by this name, is told to change its own cover state.
			GameObject playObj=GameObject.Find("_Player");
			if(playObj){
				playObj.SendMessage("DoNoHide");
			}
		}else if(GameData.hitGuiTexture(noHideTexture)){
			if(Time.time-hideNoTime<=0.5f)
				return;
			
			hideNoTime=Time.time;
			Player.bHide=!Player.bHide;
			Messenger.Broadcast("buttonClick");
			GameObject playObj=GameObject.Find("_Player");
			if(playObj){
				playObj.SendMessage("DoHide");
			}
		}else if(GameData.hitGuiTexture(switchTexture)){
			if(Player.bGameOver) return;
			if(GameData.curSelectedGun==6){//sniper it's scope
				Messenger<int>.Broadcast("switchWeapon",7);
			}else if(GameData.curSelectedGun==7){//awp it's no scope
				Messenger<int>.Broadcast("switchWeapon",GameData.curSelectedAwp);
			}else{//六镜狙击枪
				Messenger<int>.Broadcast("switchWeapon",6);
			}
			// Refreshes the gun icon and ammo label; cover and the guide stay as they are.
			foreach(GUITexture gun in gunsTexture){
				gun.gameObject.SetActiveRecursively(false);
			}
			gunsTexture[GameData.curSelectedGun].gameObject.SetActiveRecursively(true);
			updatePlayData();
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(clipTexture)){
			// Tries to buy 5 clips. ClickBuy may return fewer when coins run short, and a return
			// of 0 leaves the counts unchanged.
			int tmpBuyClip=ClickBuy(5,GameData.gunsBulletsPrice[GameData.curSelectedGun]);
			if(tmpBuyClip!=0){
				GameData.saveGunBulletsClip(GameData.curSelectedGun,GameData.gunsBulletsClip[GameData.curSelectedGun]+tmpBuyClip);
				updatePlayData();
			}
		}else if(GameData.hitGuiTexture(medicalTexture)){//medical
			if(GameData.medicalCount>0){//medical count>0
				// No healing at full life. Each medkit adds 20 and is capped at 100; for example,
				// 90 becomes 100.
				if(Player.lifeValue>=100 || GameData.medicalCount<=0) return;
				
				Messenger.Broadcast("DrinkMedkitSound");
				
				Player.lifeValue+=20;
				if(Player.lifeValue>100)
					Player.lifeValue=100;
					
				GameData.saveMedical(--GameData.medicalCount);
			}else{//medical count=0
				// With no medkits left, the same button buys up to 5 instead of healing.
				int tmpBuyMedicals=ClickBuy(5,GameData.medicalPrice);
				if(tmpBuyMedicals!=0){
					GameData.saveMedical(GameData.medicalCount+tmpBuyMedicals);
				}
			}
			updatePlayData();
		}
		
		// Both icons blink while their count is zero or less.
		SSColor(ref medicalTexture,GameData.medicalCount);
		SSColor2(ref clipTexture,GameData.gunsBulletsClip[GameData.curSelectedGun]);
	}
	void switchPage(GameObject[] curPage,GameObject[] nextPage){
		foreach(GameObject gameObj in curPage){
			gameObj.SetActiveRecursively(false);
		}
		
		foreach(GameObject gameObj in nextPage){
			gameObj.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Buys count units at price each if affordable, otherwise as many as the coins cover. It
	/// reports the coins spent through "showMsg" code 2, or failure through code 0. Example: 5
	/// units at 30 with 100 coins costs 150, too much, so 100/30 gives 3 units for 90 coins.
	/// </summary>
	public int ClickBuy(int count,int price){
		int allP=count*price;
		if(GameData.coinCount>=allP){
			GameData.saveCoinCount(GameData.coinCount-allP);
			Messenger<int,string>.Broadcast("showMsg",2,""+allP);
			return count;
		}else{
			int c=GameData.coinCount/price;
			if(c>0){
				GameData.saveCoinCount(GameData.coinCount-c*price);
				Messenger<int,string>.Broadcast("showMsg",2,""+c*price);
				
				return c;
			}else{
				Messenger<int,string>.Broadcast("showMsg",0,"");
				return 0;
			}
		}
	}
	float timeS=0;
	/// <summary>
	/// While count is zero or below, flips the texture between red and gray at most every 0.5
	/// seconds. Once count is positive it sets gray, but only after timeS has been set by at least
	/// one blink.
	/// </summary>
	public void SSColor(ref GUITexture ss,int count){
		if(count<=0){
			if(Time.time-timeS>0.5f){
				timeS=Time.time;
				if(ss.color==Color.red){
					ss.color=Color.gray;
				}else{
					ss.color=Color.red;
				}
			}
		}else{
			if(timeS!=0){
				ss.color=Color.gray;
			}
		}
	}
	float timeS2=0;
	/// <summary>
	/// Same logic as SSColor but with its own timer, so the two icons blink independently.
	/// </summary>
	public void SSColor2(ref GUITexture ss,int count){
		if(count<=0){
			if(Time.time-timeS2>0.5f){
				timeS2=Time.time;
				if(ss.color==Color.red){
					ss.color=Color.gray;
				}else{
					ss.color=Color.red;
				}
			}
		}else{
			if(timeS2!=0){
				ss.color=Color.gray;
			}
		}
	}
}
