/*
 * Drives the main menu each frame while the game state is GAMEMENU. Once per visit it refreshes
 * the counters, the mode panels, the selected gun icon and the Lb panel. Every frame it mirrors
 * the sound flag and turns a hit on one of its textures into a store page switch, a sound toggle
 * or a map choice. Every store transition does the same steps: it sets GameData.gameState and
 * Store.storeState, hides menuObj, shows storeObj, then broadcasts "switchStore" with GAMEMENU and
 * "buttonClick". bInit is cleared whenever the state is not GAMEMENU or "updateMenuData" arrives,
 * so the next menu frame reloads the displayed values.
 */
using UnityEngine;

public class MenuSniper : MonoBehaviour {
	public GameObject[] menuObj;
	public GameObject[] mainGameObj;
	public GameObject[] storeObj;
	
	public GUITexture settingTexture;
	public GUITexture addMedicalTexture;
	public GUITexture addCoinsTexture;
	public GUITexture switchWeaponsTexture;
	public GUITexture modeTexture;
	public GUITexture soundOpenTexture;
	public GUITexture soundCloseTexture;
	public GUITexture[] mapsTexture;
	
	public UILabel medicalCount;
	public UILabel coinsCount;
	
	/// <summary>
	/// False means the next menu frame must rebuild the counters and panels; it is set true at the
	/// end of that rebuild.
	/// </summary>
	bool bInit=false;
	
	public GUITexture[] gunsTexture;
	
	public GameObject modeLevel, modeNoLevel;
	
	public GameObject lbGameObject;
	
	/// <summary>
	/// Registers with the Messenger so other scripts can force a refresh through "updateMenuData"
	/// or show and hide the Lb panel through "showLbDesc".
	/// </summary>
	void Start(){
		Messenger.AddListener("updateMenuData",updateMenuData);
		Messenger<bool>.AddListener("showLbDesc",showLbDesc);
	}
	/// <summary>
	/// Only marks the menu stale; the refresh itself happens in the next Update that runs in
	/// GAMEMENU.
	/// </summary>
	void updateMenuData(){
		bInit=false;
	}
	void Update () {
	
		// Leaving GAMEMENU resets bInit, so coming back always redraws with the current GameData
		// values.
		if(GameData.gameState!=GameState.GAMEMENU){
			bInit=false;
			return;
		}
		
		if(!bInit){
			medicalCount.text=""+GameData.medicalCount;
			coinsCount.text=""+GameData.coinCount;
			
			if(GameData.curMode==GameMode.DefaultMode){
				modeLevel.SetActiveRecursively(true);
				modeNoLevel.SetActiveRecursively(false);
			}else{
				modeLevel.SetActiveRecursively(false);
				modeNoLevel.SetActiveRecursively(true);
			}
			
			// Hides every gun icon before showing only the one at GameData.curSelectedGun; that
			// index must lie within gunsTexture.
			foreach(GUITexture gun in gunsTexture){
				gun.gameObject.SetActiveRecursively(false);
			}
			
			gunsTexture[GameData.curSelectedGun].gameObject.SetActiveRecursively(true);
			
			// The Lb panel is shown only while GameData.bBuyedLb is false.
			if(!GameData.bBuyedLb){
				lbGameObject.SetActiveRecursively(true);
			}else{
				lbGameObject.SetActiveRecursively(false);
			}
			
			bInit=true;
		}
		
		// Runs every frame, not only on refresh, so a sound toggle made below shows on the next
		// frame.
		if(GameData.isSound){
			soundOpenTexture.gameObject.SetActiveRecursively(true);
			soundCloseTexture.gameObject.SetActiveRecursively(false);
		}else{
			soundOpenTexture.gameObject.SetActiveRecursively(false);
			soundCloseTexture.gameObject.SetActiveRecursively(true);
		}
		
		// The else-if chain acts on at most one hit per frame; the first matching texture wins.
		if(GameData.hitGuiTexture(settingTexture)){
			GameData.gameState=GameState.GAMESTORE;
			Store.storeState=StoreState.StoreSetting;
			switchPage(menuObj,storeObj);
			Messenger<GameState>.Broadcast("switchStore",GameState.GAMEMENU);
			
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(addMedicalTexture)){
			GameData.gameState=GameState.GAMESTORE;
			Store.storeState=StoreState.StoreMedical;
			switchPage(menuObj,storeObj);
			Messenger<GameState>.Broadcast("switchStore",GameState.GAMEMENU);
			
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(addCoinsTexture)){
			GameData.gameState=GameState.GAMESTORE;
			Store.storeState=StoreState.StoreCoins;
			switchPage(menuObj,storeObj);
			Messenger<GameState>.Broadcast("switchStore",GameState.GAMEMENU);
			
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(switchWeaponsTexture)){
			GameData.gameState=GameState.GAMESTORE;
			Store.storeState=StoreState.StoreWeapons;
			switchPage(menuObj,storeObj);
			Messenger<GameState>.Broadcast("switchStore",GameState.GAMEMENU);
			
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(modeTexture)){
			GameData.gameState=GameState.GAMESTORE;
			Store.storeState=StoreState.StoreSetting;
			switchPage(menuObj,storeObj);
			Messenger<GameState>.Broadcast("switchStore",GameState.GAMEMENU);
			
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(soundOpenTexture)){
			GameData.isSound=!GameData.isSound;
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(soundCloseTexture)){
			GameData.isSound=!GameData.isSound;
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(mapsTexture[0])){
			GameData.curMap=1;
			GoToWeapons();
			return;
		}else if(GameData.hitGuiTexture(mapsTexture[1])){
			// A locked map raises its popup through "PopMsg" instead of entering the store, and
			// the frame ends there.
			if(!GameData.mapBActivate[1]){
				Messenger<MSGSHOW>.Broadcast("PopMsg",MSGSHOW.Map2Msg);
				Messenger.Broadcast("buttonClick");
				return;
			}
			GameData.curMap=2;
			GoToWeapons();
			return;
		}else if(GameData.hitGuiTexture(mapsTexture[2])){
			if(!GameData.mapBActivate[2]){
				Messenger<MSGSHOW>.Broadcast("PopMsg",MSGSHOW.Map3Msg);
				Messenger.Broadcast("buttonClick");
				return;
			}
			GameData.curMap=3;
			GoToWeapons();
			return;
		}
		
		// Reached only on frames where no map branch returned; Escape asks the Android side to
		// open its exit dialog.
		if(Input.GetKeyDown(KeyCode.Escape)){
			U3dCallAndroid.OpenExitDialog();
		}
		
	}
	/// <summary>
	/// Same store transition as the switch-weapons button, used after a map choice has set curMap.
	/// </summary>
	void GoToWeapons(){
		GameData.gameState=GameState.GAMESTORE;
		Store.storeState=StoreState.StoreWeapons;
		switchPage(menuObj,storeObj);
		Messenger<GameState>.Broadcast("switchStore",GameState.GAMEMENU);
		Messenger.Broadcast("buttonClick");
	}
	
	/// <summary>
	/// Deactivates every object in curPage before activating nextPage, so an object listed in both
	/// ends up active.
	/// </summary>
	void switchPage(GameObject[] curPage,GameObject[] nextPage){
		foreach(GameObject gameObj in curPage){
			gameObj.SetActiveRecursively(false);
		}
		
		foreach(GameObject gameObj in nextPage){
			gameObj.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Listener for "showLbDesc". It sets the panel directly, and the bBuyedLb rule only applies
	/// again at the next refresh.
	/// </summary>
	public void showLbDesc(bool bshow){
		lbGameObject.SetActiveRecursively(bshow);
	}
}
