/*
 * Runs an in-game store screen with coin, weapon, medical, setting and bullet-purchase panels, and
 * picks the visible panel from the static storeState. The Messenger listeners added in Start let
 * other code open the store through switchStore, refresh the counters or redraw the weapons page.
 * While gameState is GAMESTORE, each Update passes taps to the current panel's handler, then
 * checks the back button, the tab strip and the play button. Purchases read a quantity from a UI
 * label, compare the total with GameData.coinCount, save through GameData methods and report the
 * outcome by broadcasting "showMsg". Leaving either restores preGameState or spawns the chosen map
 * and starts play.
 */
using System;
using UnityEngine;

/// <summary>
/// Update and switchStore both switch on this value; tab buttons 0 to 3 select the first four
/// values in the order coins, weapons, medical, setting.
/// </summary>
public enum StoreState {  
	StoreCoins,
	StoreWeapons,
	StoreMedical,
	StoreSetting,
	StoreBuyBullets
};

public class Store : MonoBehaviour
{	
	/// <summary>
	/// Static, so the panel last shown is the one reopened on the next visit; the first visit opens
	/// on coins.
	/// </summary>
	public static StoreState storeState = StoreState.StoreCoins;
	/// <summary>
	/// The state the store was entered from; switchStore sets it, PageBack returns to it, and
	/// selectGun checks it to decide whether to switch the weapon in play at once.
	/// </summary>
	public static GameState preGameState;
	
	/// <summary>
	/// Each array is a group of scene objects toggled together by showObjs or switchPage; menuObjs,
	/// storeObjs and playObjs are whole screens, and the rest are store panels.
	/// </summary>
	public GameObject[] menuObjs;	
	public GameObject[] storeObjs;
	public GameObject[] playObjs;
	public GameObject[] storeSetting;
	public GameObject[] storeMedical;
	public GameObject[] storeWeapons;
	public GameObject[] storeCoins;
	public GameObject[] storeBuyBullets;
	
	/// <summary>
	/// Indices 0 to 3 match coins, weapons, medical and setting; the active tab is hidden and
	/// tabBgTexture is moved onto its rect.
	/// </summary>
	public GUITexture [] tabsTexture;
	public GUITexture tabBgTexture;
	public GUITexture backTexture;
	public GUITexture playTexture;
	
	public UILabel medicalCount;
	public UILabel coinsCount;

    //StoreWeapons
	public GUITexture [] weaponsTexture;	
	public GUITexture preTexture;
	public GUITexture nextTexture;
	/// <summary>
	/// The weapons page shows two guns at once: slot 1 is gun index 2 * weaponsPageIndex and slot 2
	/// is that index plus 1.
	/// </summary>
	public UILabel bulletCount1;
	public UILabel bulletCount2;
	/// <summary>
	/// Shown only when the gun in that slot is owned, so bullets can be bought for it.
	/// </summary>
	public GameObject[] buyBulletGun1;
	public GameObject[] buyBulletGun2;
	public UILabel buyAndUseGun1;
	public UILabel buyAndUseGun2;
	public GameObject buyGun1Obj;
	public GameObject buyGun2Obj;
	public UISprite useGun1Obj;
	public UISprite useGun2Obj;
	public GUITexture bullet;
	public GUITexture bomb;
	
	public GameObject unlockTexture1;
	public GameObject unlockTexture2;

	/// <summary>
	/// Wraps within 0 to 3, so the four pages cover gun indices 0 to 7.
	/// </summary>
	int weaponsPageIndex = 0;
	
	//StoreBuyBullets
	public GUITexture buyBulletBtnTexture1;
	public GUITexture buyBulletBtnTexture2;
	public GUITexture buyAndUseGunBtnTexture1;
	public GUITexture buyAndUseGunBtnTexture2;
	public GUITexture closeTexture;
	public UILabel gunBulletPrice;
	public UILabel needCoins;
	public UIInput buyBulletCount;
	public GUITexture buyTexture;
	public GUITexture addTexture;
	public GUITexture reduceTexture;
	public GUITexture bullet2;
	public GUITexture bomb2;
	
	/// <summary>
	/// Gun whose bullets the purchase dialog sells; page 2 slot 2, for example, gives index 5.
	/// </summary>
	int buyBulletsIndex = 0;
	
	//StoreSetting
	public GUITexture modeBgTexture;
	public GUITexture modeTexture;
	public GUITexture addGTexture;
	public GUITexture reduceGTexture;
	public UISlider sensitivity;
	public UISlider gIntelligent;
	public UILabel gCount;
	public UILabel sensitivityLabel;
	public UILabel gIntelligentLabel;

	//StoreCoins
	public GUITexture coins1Texture;
	public GUITexture coins2Texture;
	public GUITexture coins3Texture;
	public GUITexture coins4Texture;
	
	//StoreMedical
	public GUITexture addMTexture;
	public GUITexture reduceMTexture;
	public UIInput mCount;
	public GUITexture buyMTexture;
	public UILabel mNeedCoins;
	
	//防御力提升
	public GUITexture upGradeDTexture;
	public UILabel defense;
	
	public void OnTerroristsIntelligent()
	{
		// Maps the slider's 0 to 1 range onto 1 to 101; a slider value of 0.5 gives (int)50 + 1 =
		// 51.
		GameData.terroristsIntelligent = (int)(gIntelligent.sliderValue*100)+1;
		gIntelligentLabel.text = "" + GameData.terroristsIntelligent;
	}
	
	public void OnSensitivity()
	{
		// Offsets the slider by 0.03, so a slider value of 0.456 gives 0.486; the next line cuts
		// that to two decimals, 0.48.
		GameData.sensitivityValue = 0.03f+sensitivity.sliderValue*100*0.01f;
		GameData.sensitivityValue=(int)(GameData.sensitivityValue*100)/100f;
		sensitivityLabel.text = ""+GameData.sensitivityValue;
	}
	
	void Start()
	{
		// Another component must broadcast "switchStore" with its own state to open the store;
		// this object only listens.
		Messenger<GameState>.AddListener("switchStore", switchStore);
		Messenger.AddListener("updateStoreData", updateStoreData);
		Messenger.AddListener("showWeaponsPage", showWeaponsPage);
	}
	
	/// <summary>
	/// Called after every purchase and at the end of switchStore so the counters match GameData.
	/// </summary>
	void updateStoreData()
	{
		medicalCount.text = ""+GameData.medicalCount;
		coinsCount.text = ""+GameData.coinCount;
		defense.text = ""+GameData.defensePower;
	}
	
	void Update()
	{
		if(GameData.gameState!=GameState.GAMESTORE){return;}
		switch(storeState)
		{
		case StoreState.StoreSetting:
			{
				doStoreSetting();
				break;
			}
		case StoreState.StoreWeapons:
			{
				doStoreWeapons();
				break;
			}
		case StoreState.StoreBuyBullets:
			{				
				doStoreBuyBullets();
				break;
			}
		case StoreState.StoreCoins:
			{
				doStoreCoins();
				break;
			}
		case StoreState.StoreMedical:
			{
				doStoreMedical();
				break;
			}
		}		
		
		// The slider callbacks only set GameData fields, so both values are saved here before
		// leaving.
		if (GameData.hitGuiTexture(backTexture) || Input.GetKeyDown (KeyCode.Escape))
		{
			GameData.saveTerroristsIntelligent(GameData.terroristsIntelligent);
			GameData.saveSensitivityValue(GameData.sensitivityValue);
			PageBack();
		}
		
		// While the bullet dialog is open the tabs are ignored; the close button is the only way
		// back.
		if (storeState != StoreState.StoreBuyBullets)
		{
			for(int i=0; i<tabsTexture.Length; i++)
			{
				if (GameData.hitGuiTexture(tabsTexture[i]))
				{
					switch(i)
					{
					case 0:
						storeState = StoreState.StoreCoins;
						// Passing preGameState again keeps the original origin while switchStore
						// redraws for the new panel.
						switchStore(preGameState);
						Messenger.Broadcast("buttonClick");
						break;
					case 1:
						storeState = StoreState.StoreWeapons;
						switchStore(preGameState);
						Messenger.Broadcast("buttonClick");
						break;
					case 2:
						storeState = StoreState.StoreMedical;
						switchStore(preGameState);
						Messenger.Broadcast("buttonClick");
						break;
					case 3:
						storeState = StoreState.StoreSetting;
						switchStore(preGameState);
						Messenger.Broadcast("buttonClick");
						break;
					}
				}	
			}
		}		
		
		if (GameData.hitGuiTexture(playTexture))
		{
			GameData.saveTerroristsIntelligent(GameData.terroristsIntelligent);
			GameData.saveSensitivityValue(GameData.sensitivityValue);
			#region 地图选择
			// curMap 1 to 3 picks the level defaults and bLookDownMap; any other value is reset to
			// map 1.
			switch(GameData.curMap)
			{
			case 1:
				GameData.bLookDownMap = true;
				GameData.level_DefaultMode = GameData.level_DefaultMode_MAP1;
				break;
			case 2:
				GameData.bLookDownMap = true;
				GameData.level_DefaultMode = GameData.level_DefaultMode_MAP2;
				break;
			case 3:
				GameData.bLookDownMap = false;
				GameData.level_DefaultMode = GameData.level_DefaultMode_MAP3;
				break;
			default:
				GameData.curMap = 1;
				GameData.bLookDownMap = true;
				GameData.level_DefaultMode = GameData.level_DefaultMode_MAP1;
				break;
			}
			// CreateMap takes a zero-based index, so curMap 3 instantiates maps[2].
			CreateMap(GameData.curMap - 1);
			#endregion
			
			// PlayGame runs first, so gameState is already GAMEPLAY and the play screen is active
			// when startGame is broadcast.
			PlayGame();
			Messenger.Broadcast("buttonClick");
			Messenger.Broadcast("startGame");
		}
	}
	
	/// <summary>
	/// Hides every panel and swaps the store screen for the play screen, whatever screen the store
	/// was opened from.
	/// </summary>
	void PlayGame()
	{
		GameData.gameState = GameState.GAMEPLAY;
		showObjs(storeSetting, false);
		showObjs(storeMedical, false);
		showObjs(storeWeapons, false);
		showObjs(storeCoins, false);
		showObjs(storeBuyBullets, false);
		switchPage(storeObjs, playObjs);
	}
	
	/// <summary>
	/// Returns to the play screen or the menu depending on preGameState; from play, startGame is
	/// broadcast again only if Player.bGameOver is set.
	/// </summary>
	void PageBack()
	{
		GameData.gameState = preGameState;
		showObjs(storeSetting, false);
		showObjs(storeMedical, false);
		showObjs(storeWeapons, false);
		showObjs(storeCoins, false);
		showObjs(storeBuyBullets, false);
		if(GameData.gameState == GameState.GAMEPLAY)
		{
			switchPage(storeObjs, playObjs);
			if(Player.bGameOver)
				Messenger.Broadcast("startGame");
		}
		else
		{
			switchPage(storeObjs, menuObjs);
		}
		Messenger.Broadcast("buttonClick");
	}
	
	/// <summary>
	/// The quantity lives as text in mCount's label and is parsed on each button; message code 1 is
	/// sent for text that does not parse or a count at or below zero, 0 for too few coins, and 2
	/// with the price after a purchase.
	/// </summary>
	void doStoreMedical()
	{
		if (GameData.hitGuiTexture(addMTexture))
		{
			try
			{
				int count = Int32.Parse(mCount.label.text);
				mCount.label.text = "" + (count + 1);
				// The total is recomputed from the new count; going from 2 to 3 shows 3 *
				// medicalPrice.
				mNeedCoins.text = "" + (count + 1) * GameData.medicalPrice;
			}
			catch(Exception e)
			{
				Messenger<int, string>.Broadcast("showMsg", 1, "");
			}
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(reduceMTexture))
		{
			// The click is broadcast before parsing, so it sounds even when the count is already
			// zero.
			Messenger.Broadcast("buttonClick");
			try
			{
				int count = Int32.Parse(mCount.label.text);
				// The count cannot go below zero; at zero the click only shows message 1.
				if(count <= 0)
				{
					Messenger<int, string>.Broadcast("showMsg", 1, "");
					return;
				}
				
				mCount.label.text = "" + (count - 1);
				mNeedCoins.text = "" + (count-1) * GameData.medicalPrice;
			}
			catch(Exception e)
			{
				Messenger<int, string>.Broadcast("showMsg", 1, "");
			}
		}
		else if (GameData.hitGuiTexture(buyMTexture))
		{
			try
			{
				int count = Int32.Parse(mCount.label.text);
				if(count <= 0)
				{
					Messenger<int, string>.Broadcast("showMsg", 1, "");
					return;
				}
				
				// With medicalPrice 50, three kits cost 150; if coinCount is 120, message 0 is
				// sent and nothing is saved.
				int price = count * GameData.medicalPrice;
				if(price > GameData.coinCount)
				{
					Messenger<int, string>.Broadcast("showMsg", 0, "");
				}
				else
				{
					// Coins are deducted and kits added through GameData's save methods, then
					// updateStoreData redraws the counters.
					GameData.saveCoinCount(GameData.coinCount - price);
					GameData.saveMedical(GameData.medicalCount + count);
					Messenger<int, string>.Broadcast("showMsg", 2, "" + price);
					updateStoreData();
				}
				// The total label is refreshed whether or not the purchase went through.
				mNeedCoins.text = "" + price;
			}
			catch(Exception e)
			{
				Messenger<int, string>.Broadcast("showMsg", 1, "");
			}
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(upGradeDTexture))
		{
			// The defense upgrade is not paid for in coins; the PAYITEM name is passed as a string
			// to U3dCallAndroid.openPay.
			U3dCallAndroid.openPay(""+PAYITEM.defence);
			
			Messenger.Broadcast("buttonClick");				
		}
	}
	
	/// <summary>
	/// Each of the four buttons sends a different PAYITEM name to openPay; no coin count changes
	/// here.
	/// </summary>
	void doStoreCoins()
	{
		if (GameData.hitGuiTexture(coins1Texture))
		{
			U3dCallAndroid.openPay(""+PAYITEM.coins12w);
			
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(coins2Texture))
		{
			U3dCallAndroid.openPay(""+PAYITEM.coins18w);
			
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(coins3Texture))
		{
			U3dCallAndroid.openPay(""+PAYITEM.coins3w);
			
			Messenger.Broadcast("buttonClick");		
		}
		else if (GameData.hitGuiTexture(coins4Texture))
		{
			U3dCallAndroid.openPay(""+PAYITEM.coins4w);
			
			Messenger.Broadcast("buttonClick");		
		}
	}
	
	void doStoreSetting()
	{		
		// Tapping the mode switch toggles Custom and DefaultMode and slides the knob to the right or
		// left edge of its track; showSetting draws the same positions.
		if (GameData.hitGuiTexture(modeBgTexture))
		{
			if (GameData.curMode == GameMode.Custom)
			{
				GameData.saveGameMode(GameMode.DefaultMode);
				Rect r = modeTexture.pixelInset;
				r.x = modeBgTexture.pixelInset.x;
				modeTexture.pixelInset = r;
			}
			else
			{
				GameData.saveGameMode(GameMode.Custom);
				Rect r = modeTexture.pixelInset;
				r.x = modeBgTexture.pixelInset.x + modeBgTexture.pixelInset.width - modeTexture.pixelInset.width;
				modeTexture.pixelInset = r;
			}
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(addGTexture))
		{
			Messenger.Broadcast("buttonClick");
			// The count is kept between gangsterMinCount and gangsterMaxCount; at a limit the
			// click still sounds but nothing changes.
			if(GameData.gCount_CustomMode >= GameData.gangsterMaxCount)
				return;
			
			GameData.gCount_CustomMode ++;
			// Saved right away, unlike the slider settings, which are saved only on leaving.
			GameData.saveGCount(GameData.gCount_CustomMode);
			gCount.text = "" + GameData.gCount_CustomMode;
		}
		else if (GameData.hitGuiTexture(reduceGTexture))
		{
			Messenger.Broadcast("buttonClick");
			if(GameData.gCount_CustomMode <= GameData.gangsterMinCount)
				return;
			
			GameData.gCount_CustomMode --;
			GameData.saveGCount(GameData.gCount_CustomMode);
			gCount.text = "" + GameData.gCount_CustomMode;
		}
	}
	
	/// <summary>
	/// Uses the same text-quantity pattern as the medical panel, with the unit price taken from
	/// gunsBulletsPrice[buyBulletsIndex].
	/// </summary>
	void doStoreBuyBullets()
	{
		if (GameData.hitGuiTexture(closeTexture))
		{
			// Closing goes back to the weapons panel, which switchStore redraws.
			storeState = StoreState.StoreWeapons;
			switchStore(preGameState);
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(addTexture))
		{
			try
			{
				// There is no upper limit on the quantity; showBuyBullets recomputes the "$"
				// total.
				buyBulletCount.label.text = "" + (Int32.Parse(buyBulletCount.label.text)+1);
				showBuyBullets();
			}
			catch(Exception e)
			{
				Messenger<int, string>.Broadcast("showMsg", 1, "");
			}
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(reduceTexture))
		{
			try
			{
				int count = Int32.Parse(buyBulletCount.label.text);
				if(count <= 0)
				{
					Messenger<int, string>.Broadcast("showMsg", 1, "");
					return;
				}
				
				buyBulletCount.label.text = "" + (count - 1);
				showBuyBullets();
			}
			catch(Exception e)
			{
				Messenger<int, string>.Broadcast("showMsg", 1, "");
			}
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(buyTexture))
		{
			try
			{
				int count = Int32.Parse(buyBulletCount.label.text);
				if(count <= 0)
				{
					Messenger<int, string>.Broadcast("showMsg", 1, "");
					return;
				}
				
				// Ten bullets at a unit price of 20 cost 200 coins.
				int price = count * GameData.gunsBulletsPrice[buyBulletsIndex];
				if(price > GameData.coinCount)
				{
					Messenger<int, string>.Broadcast("showMsg", 0, "");
				}
				else
				{
					GameData.saveCoinCount(GameData.coinCount - price);
					// The bought bullets are added to that gun's stored gunsBulletsClip count.
					GameData.saveGunBulletsClip(buyBulletsIndex, GameData.gunsBulletsClip[buyBulletsIndex] + count);
					Messenger<int, string>.Broadcast("showMsg", 2, "" + price);
					updateStoreData();
				}
				showBuyBullets();
			}
			catch(Exception e)
			{
				Messenger<int, string>.Broadcast("showMsg", 1, "");
			}
			Messenger.Broadcast("buttonClick");
		}
	}
	
	/// <summary>
	/// Paging wraps around: previous from page 0 goes to page 3, and next from page 3 goes to page
	/// 0.
	/// </summary>
	void doStoreWeapons()
	{
		if (GameData.hitGuiTexture(preTexture))
		{
			weaponsPageIndex--;
			if(weaponsPageIndex < 0)
			{
				weaponsPageIndex = 3;
			}
			showWeaponsPage();
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(nextTexture))
		{
			weaponsPageIndex++;
			if(weaponsPageIndex > 3)
			{
				weaponsPageIndex = 0;
			}
			showWeaponsPage();
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(buyBulletBtnTexture1))
		{
			storeState = StoreState.StoreBuyBullets;
			// The dialog opens over the weapons panel for slot 1's gun; switchStore draws it
			// because storeState was just set.
			buyBulletsIndex = 2 * weaponsPageIndex;
			switchStore(preGameState);
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(buyBulletBtnTexture2))
		{
			storeState = StoreState.StoreBuyBullets;
			buyBulletsIndex = 2 * weaponsPageIndex + 1;
			switchStore(preGameState);
			Messenger.Broadcast("buttonClick");
		}
		else if (GameData.hitGuiTexture(buyAndUseGunBtnTexture1))
		{
			// An owned gun is selected; an unowned one is bought with coins through buyGun.
			if (GameData.gunBActivate[weaponsPageIndex * 2] == true)
			{
				selectGun(weaponsPageIndex * 2);
			}
			else
			{
				buyGun(weaponsPageIndex * 2);
				Messenger.Broadcast("buttonClick");
			}
		}
		else if (GameData.hitGuiTexture(buyAndUseGunBtnTexture2))
		{
			// Gun index 1 on page 0 is never sold for coins; while it is not owned, the button
			// opens the PAYITEM.glodawp payment instead.
			if(weaponsPageIndex == 0)
			{
				if(GameData.gunBActivate[1] == true)
				{
					selectGun(weaponsPageIndex * 2 + 1);
				}
				else
				{
					U3dCallAndroid.openPay(""+PAYITEM.glodawp);
				}
			}
			else
			{
				if (GameData.gunBActivate[weaponsPageIndex * 2 + 1] == true)
				{
					selectGun(weaponsPageIndex * 2 + 1);
				}
				else
				{
					buyGun(weaponsPageIndex * 2 + 1);
					Messenger.Broadcast("buttonClick");
				}
			}
		}
	}
	
	/// <summary>
	/// The weapon in play changes at once only when the store was opened from a running game that
	/// is not over; the selection is saved either way, and guns 6 and 7 never become
	/// curSelectedAwp.
	/// </summary>
	void selectGun(int gunIndex)
	{
		if(preGameState == GameState.GAMEPLAY && !Player.bGameOver)
			Messenger<int>.Broadcast("switchWeapon", gunIndex);
		
		GameData.saveCurSelectedGun(gunIndex);
		if(gunIndex != 6 && gunIndex != 7)
			GameData.saveCurSelectedAwp(gunIndex);
		Messenger.Broadcast("buttonClick");		
		showWeaponsPage();
	}
	
	/// <summary>
	/// After a purchase, switchStore redraws the panel so that the slot changes to its owned
	/// layout.
	/// </summary>
	void buyGun(int gunIndex)
	{
		if (GameData.gunsPrice[gunIndex] > GameData.coinCount)
		{
			Messenger<int, string>.Broadcast("showMsg", 0, "");
		}
		else
		{
			GameData.saveCoinCount(GameData.coinCount - GameData.gunsPrice[gunIndex]);
			GameData.saveGunBActivate(gunIndex, true);
			Messenger<int, string>.Broadcast("showMsg", 2, "" + GameData.gunsPrice[gunIndex]);
			switchStore(preGameState);
		}
	}
	
	/// <summary>
	/// Makes the setting widgets match GameData; terroristsIntelligent 51 puts the slider back at
	/// 0.5.
	/// </summary>
	void showSetting()
	{
		if (GameData.curMode == GameMode.Custom)
		{
			Rect r = modeTexture.pixelInset;
			r.x = modeBgTexture.pixelInset.x + modeBgTexture.pixelInset.width - modeTexture.pixelInset.width;
			modeTexture.pixelInset = r;
		}
		else
		{
			Rect r = modeTexture.pixelInset;
			r.x = modeBgTexture.pixelInset.x;
			modeTexture.pixelInset = r;
		}
		
		gCount.text = "" + GameData.gCount_CustomMode;
		gIntelligent.sliderValue = (GameData.terroristsIntelligent-1f)*0.01f;
		// Undoes the 0.03 offset from OnSensitivity and cuts the slider value to hundredths.
		sensitivity.sliderValue = (int)((GameData.sensitivityValue-0.03f)*100f) * 0.01f;
	}
	
	void showBuyBullets()
	{		
		// Parses the quantity label; in doStoreBuyBullets these calls sit inside the try blocks.
		gunBulletPrice.text = "" + GameData.gunsBulletsPrice[buyBulletsIndex];			
		needCoins.text = "$" + Int32.Parse(buyBulletCount.label.text) * GameData.gunsBulletsPrice[buyBulletsIndex];
	}
	
	/// <summary>
	/// Hides every gun image, shows this page's two, and gives each slot either the owned layout
	/// (bullet buttons, use sprite, lock hidden) or the unowned layout (price, buy button, lock
	/// shown).
	/// </summary>
	void showWeaponsPage()
	{
		foreach(GUITexture tex in weaponsTexture)
		{
			tex.gameObject.SetActiveRecursively(false);
		}
		weaponsTexture[weaponsPageIndex * 2].gameObject.SetActiveRecursively(true);
		bulletCount1.text = "" + GameData.gunsBulletsClip[weaponsPageIndex * 2];
		if (GameData.gunBActivate[weaponsPageIndex * 2] == true)
		{
			showObjs(buyBulletGun1, true);
			buyAndUseGun1.gameObject.SetActiveRecursively(false);
			buyGun1Obj.SetActiveRecursively(false);
			
			if(GameData.curSelectedAwp == weaponsPageIndex * 2)
			{
				// One sprite name marks the gun equal to curSelectedAwp; the other marks every
				// other owned gun.
				useGun1Obj.spriteName = "wz_yzb";
			}
			else
			{
				useGun1Obj.spriteName = "wz_zb";
			}
			useGun1Obj.gameObject.SetActiveRecursively(true);
            unlockTexture1.SetActiveRecursively(false);
		}
		else
		{
			showObjs(buyBulletGun1, false);
			buyAndUseGun1.gameObject.SetActiveRecursively(true);
			buyAndUseGun1.text = "$" + GameData.gunsPrice[weaponsPageIndex * 2];
            unlockTexture1.SetActiveRecursively(true);
			buyGun1Obj.SetActiveRecursively(true);
			useGun1Obj.gameObject.SetActiveRecursively(false);
		}

		weaponsTexture[weaponsPageIndex * 2 + 1].gameObject.SetActiveRecursively(true);
		bulletCount2.text = "" + GameData.gunsBulletsClip[weaponsPageIndex * 2 + 1];
		
		// Hidden by default and shown only for the unowned second gun on page 0, which gets no
		// coin price or buy button because it is bought through openPay.
		shiyuanObj.SetActiveRecursively(false);
		if(weaponsPageIndex == 0)
		{
			if(GameData.gunBActivate[1] == true)
			{
				showObjs(buyBulletGun2, true);
				buyAndUseGun2.gameObject.SetActiveRecursively(false);
				buyGun2Obj.SetActiveRecursively(false);
				if(GameData.curSelectedAwp == weaponsPageIndex * 2 + 1)
				{
					useGun2Obj.spriteName = "wz_yzb";
				}
				else
				{
					useGun2Obj.spriteName = "wz_zb";
				}
				useGun2Obj.gameObject.SetActiveRecursively(true);
                unlockTexture2.SetActiveRecursively(false);
			}
			else
			{
				showObjs(buyBulletGun2, false);
				buyAndUseGun2.gameObject.SetActiveRecursively(false);
                unlockTexture2.SetActiveRecursively(true);
				buyGun2Obj.SetActiveRecursively(false);
				useGun2Obj.gameObject.SetActiveRecursively(false);
				shiyuanObj.SetActiveRecursively(true);
			}
		}
		else
		{
			if (GameData.gunBActivate[weaponsPageIndex * 2 + 1] == true)
			{
				showObjs(buyBulletGun2, true);
				buyAndUseGun2.gameObject.SetActiveRecursively(false);
				buyGun2Obj.SetActiveRecursively(false);
				if(GameData.curSelectedAwp == weaponsPageIndex * 2 + 1)
				{
					useGun2Obj.spriteName = "wz_yzb";
				}
				else
				{
					useGun2Obj.spriteName = "wz_zb";
				}
				useGun2Obj.gameObject.SetActiveRecursively(true);
                unlockTexture2.SetActiveRecursively(false);
			}
			else
			{
				showObjs(buyBulletGun2, false);
				buyAndUseGun2.gameObject.SetActiveRecursively(true);
				buyAndUseGun2.text = "$" + GameData.gunsPrice[weaponsPageIndex * 2 + 1];
                unlockTexture2.SetActiveRecursively(true);
				buyGun2Obj.SetActiveRecursively(true);
				useGun2Obj.gameObject.SetActiveRecursively(false);
			}
		}
		
		// Page 3 holds guns 6 and 7, which selectGun never stores as curSelectedAwp, so both
		// sprites are forced to "wz_yzb" and the bomb icon replaces the bullet icon.
		if(weaponsPageIndex == 3)
		{
			useGun1Obj.spriteName = "wz_yzb";			
			useGun2Obj.spriteName = "wz_yzb";
			
			bullet.gameObject.SetActiveRecursively(false);
			bomb.gameObject.SetActiveRecursively(true);
		}
		else
		{
			bullet.gameObject.SetActiveRecursively(true);
			bomb.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Used both to open the store and to redraw it; it hides all panels, shows all tabs, then
	/// shows only the current panel, hides its tab and moves tabBgTexture onto it.
	/// </summary>
	public void switchStore(GameState fromState)
	{
		preGameState = fromState;
		
		showObjs(storeSetting, false);
		showObjs(storeMedical, false);
		showObjs(storeWeapons, false);
		showObjs(storeCoins, false);
		showObjs(storeBuyBullets, false);
		foreach(GUITexture tex in tabsTexture)
		{
			tex.gameObject.SetActiveRecursively(true);
		}
		switch(storeState)
		{
		case StoreState.StoreSetting:
			{
				showObjs(storeSetting, true);
				tabBgTexture.pixelInset = tabsTexture[3].pixelInset;
				tabsTexture[3].gameObject.SetActiveRecursively(false);
				showSetting();
				break;
			}
		case StoreState.StoreMedical:
			{
				foreach(GameObject obj in storeMedical)
				{
					obj.SetActiveRecursively(true);
				}
				tabBgTexture.pixelInset = tabsTexture[2].pixelInset;
				tabsTexture[2].gameObject.SetActiveRecursively(false);
				break;
			}
		case StoreState.StoreWeapons:
			{
				showObjs(storeWeapons, true);
				tabBgTexture.pixelInset = tabsTexture[1].pixelInset;
				tabsTexture[1].gameObject.SetActiveRecursively(false);
				showWeaponsPage();
				break;
			}
		case StoreState.StoreCoins:
			{
				foreach(GameObject obj in storeCoins)
				{
					obj.SetActiveRecursively(true);
				}
				tabBgTexture.pixelInset = tabsTexture[0].pixelInset;
				tabsTexture[0].gameObject.SetActiveRecursively(false);
				break;
			}
		case StoreState.StoreBuyBullets:
			{
				// The bullet dialog sits on top of a redrawn weapons panel with tab 1 marked, and
				// storeWeapons[1] is then hidden under it.
				showObjs(storeBuyBullets, true);
				
				showObjs(storeWeapons, true);
				showWeaponsPage();
				
				tabBgTexture.pixelInset = tabsTexture[1].pixelInset;
				tabsTexture[1].gameObject.SetActiveRecursively(false);		
				
				showBuyBullets();
				storeWeapons[1].SetActiveRecursively(false);
				// Gun 7, the second slot on page 3, shows the bomb icon, matching showWeaponsPage.
				if(buyBulletsIndex == 7)
				{
					bullet2.gameObject.SetActiveRecursively(false);
					bomb2.gameObject.SetActiveRecursively(true);
				}
				else
				{
					bullet2.gameObject.SetActiveRecursively(true);
					bomb2.gameObject.SetActiveRecursively(false);						
				}
				break;
			}			
		}
		updateStoreData();
	}
	
	public GameObject shiyuanObj;
	
	/// <summary>
	/// Turns off every object of the current screen before turning on the next one.
	/// </summary>
	void switchPage(GameObject[] curPage, GameObject[] nextPage)
	{
		foreach (GameObject obj in curPage)
		{
			obj.SetActiveRecursively(false);
		}

		foreach (GameObject obj in nextPage)
		{
			obj.SetActiveRecursively(true);
		}
	}

	void showObjs(GameObject[] objs, bool b)
	{
		foreach (GameObject obj in objs)
		{
			obj.SetActiveRecursively(b);
		}
	}
	
	public GameObject[] maps;
	
	/// <summary>
	/// Destroys every object tagged "MAP" before instantiating maps[index], so the previous map is
	/// replaced.
	/// </summary>
	void CreateMap(int index)
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("MAP");
		
		foreach(GameObject obj in objs)
		{
			UnityEngine.Object.DestroyObject(obj.gameObject);
		}
		
		UnityEngine.Object.Instantiate(maps[index]);
	}
}
