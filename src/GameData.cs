/*
 * Keeps the game's state in static fields that other code reads and writes directly. Saved fields
 * take their start values from PlayerPrefs in their initializers, falling back to built-in
 * defaults when a key is missing. Each save method first sets the field and then writes the same
 * key, so memory and storage agree. Per-gun values live in parallel eight-entry arrays indexed by
 * gun number, with one key per index, such as gunBullets0 to gunBullets7. hitGuiTexture is the
 * helper for reading a tap on a GUI texture.
 */
using UnityEngine;

/// <summary>
/// The game's shared state. Saved values are written to PlayerPrefs by the save methods and read
/// back here when the program starts. Payment flags start false and are never read back: only a
/// paid answer may set them.
/// </summary>
public static class GameData
{
	public static string packageName = "com.example.sniper";
	public static GameState gameState = GameState.GAMEMENU;
	public static bool isSound = true;

	//付费
	public static bool bGameActivate = false;
	public static bool bBuyedLb = false;
	public static bool[] mapBActivate = new bool[3];

	//枪
	public static int curSelectedGun = PlayerPrefs.GetInt("curSelectedGun", 0);
	public static int curSelectedAwp = PlayerPrefs.GetInt("curSelectedAwp", 0);
	public static int[] gunsBulletsPerClip = { 5, 5, 10, 10, 20, 20, 7, 1 };
	/// <summary>
	/// Static initializers run in text order, so this must follow gunsBulletsPerClip. LoadInts
	/// fills a new array, so each gun starts at its per-clip count, e.g. gun 4 at 20, and later
	/// writes leave gunsBulletsPerClip unchanged.
	/// </summary>
	public static int[] gunBullets = LoadInts("gunBullets", gunsBulletsPerClip);
	/// <summary>
	/// With nothing stored, gun 1 starts with 0 and guns 0, 6 and 7 with 5.
	/// </summary>
	public static int[] gunsBulletsClip = LoadInts("gunsBulletsClip", new int[] { 5, 0, 3, 3, 3, 3, 5, 5 });
	public static int[] gunsBulletsPrice = { 50, 80, 60, 70, 90, 100, 30, 100 };
	/// <summary>
	/// Guns 0, 1, 6 and 7 cost 0 coins.
	/// </summary>
	public static int[] gunsPrice = { 0, 0, 3000, 4000, 6000, 8000, 0, 0 };
	public static float[] gunsAttackPower = { 80, 100, 50, 60, 40, 35, 30, 100 };
	public static bool[] gunBActivate = LoadGunBActivate();

	/// <summary>
	/// With nothing stored, the player starts with 2000 coins and 3 medkits.
	/// </summary>
	public static int coinCount = PlayerPrefs.GetInt("coinCount", 2000);
	public static int medicalCount = PlayerPrefs.GetInt("medicalCount", 3);
	public static int medicalPrice = 100;
	public static int defensePower = 0;
	public static float defensePowerxs = 1.0f;

	//地图和模式
	public static int curMap = 1;
	public static GameMode curMode = (GameMode)PlayerPrefs.GetInt("curMode", (int)GameMode.DefaultMode);
	public static bool bLookDownMap = true;
	public static int level_DefaultMode_MAP1 = PlayerPrefs.GetInt("level_DefaultMode_MAP1", 1);
	public static int level_DefaultMode_MAP2 = PlayerPrefs.GetInt("level_DefaultMode_MAP2", 1);
	public static int level_DefaultMode_MAP3 = PlayerPrefs.GetInt("level_DefaultMode_MAP3", 1);
	/// <summary>
	/// Copies map 1's level, matching curMap's start value of 1; it must stay below the field it
	/// copies.
	/// </summary>
	public static int level_DefaultMode = level_DefaultMode_MAP1;

	//敌人数量
	public static int gCountOneLevel_DefaultMode = 4;
	public static int gCountOneWave_DefaultMode = 4;
	public static int gCountKilled_DefaultMode = 0;
	public static int gCount_CustomMode = PlayerPrefs.GetInt("gCount_CustomMode", 10);
	public static int gCountOneWave_CustomMode = 4;
	public static int gCountKilled_CustomMode = 0;
	/// <summary>
	/// The custom-mode count range is 5 to 50; the saved count starts at 10.
	/// </summary>
	public static int gangsterMinCount = 5;
	public static int gangsterMaxCount = 50;

	//设置
	public static float sensitivityValue = PlayerPrefs.GetFloat("sensitivityValue", 0.5f);
	public static int terroristsIntelligent = PlayerPrefs.GetInt("terroristsIntelligent", 10);
	/// <summary>
	/// fov starts at 30, between fovmin 10 and fovmax 47.
	/// </summary>
	public static float fov = 30;
	public static float fovmin = 10;
	public static float fovmax = 47;
	public static int showGameDescCount = PlayerPrefs.GetInt("showGameDescCount", 0);

	static int[] LoadInts(string key, int[] defaults)
	{
		// The key is the prefix plus the index, e.g. gunBullets0, and the result has as many
		// entries as defaults.
		int[] values = new int[defaults.Length];
		for (int i = 0; i < values.Length; i++)
		{
			values[i] = PlayerPrefs.GetInt(key + i, defaults[i]);
		}
		return values;
	}

	// Gun 1 is bought only by payment, so its flag is not read back.
	static bool[] LoadGunBActivate()
	{
		bool[] owned = { true, false, false, false, false, false, true, true };
		for (int i = 0; i < owned.Length; i++)
		{
			// A stored 1 means owned and any other stored value means not owned; with nothing
			// stored, guns 0, 6 and 7 start owned.
			if (i != 1)
				owned[i] = PlayerPrefs.GetInt("gunBActivate" + i, owned[i] ? 1 : 0) == 1;
		}
		return owned;
	}

	/// <summary>
	/// True in the frame in which the player taps inside t while it is active and enabled.
	/// </summary>
	public static bool hitGuiTexture(GUITexture t)
	{
		// Short-circuits: a null or destroyed texture stops before any member is read, and HitTest
		// runs only in the frame the first mouse button goes down.
		return t && t.gameObject.active && t.enabled && Input.GetMouseButtonDown(0) && t.HitTest(Input.mousePosition);
	}

	public static void saveCoinCount(int count)
	{
		coinCount = count;
		PlayerPrefs.SetInt("coinCount", count);
	}

	public static void saveMedical(int count)
	{
		medicalCount = count;
		PlayerPrefs.SetInt("medicalCount", count);
	}

	public static void saveCurSelectedGun(int index)
	{
		curSelectedGun = index;
		PlayerPrefs.SetInt("curSelectedGun", index);
	}

	public static void saveCurSelectedAwp(int index)
	{
		curSelectedAwp = index;
		PlayerPrefs.SetInt("curSelectedAwp", index);
	}

	public static void saveGunBActivate(int index, bool owned)
	{
		// A flag saved for index 1 is written, but LoadGunBActivate skips that key, so it holds
		// only until the program restarts.
		gunBActivate[index] = owned;
		PlayerPrefs.SetInt("gunBActivate" + index, owned ? 1 : 0);
	}

	/// <summary>
	/// Takes no arguments: callers change gunBullets first, and this writes all eight keys.
	/// </summary>
	public static void saveGunBullets()
	{
		for (int i = 0; i < gunBullets.Length; i++)
		{
			PlayerPrefs.SetInt("gunBullets" + i, gunBullets[i]);
		}
	}

	public static void saveGunBulletsClip(int index, int count)
	{
		gunsBulletsClip[index] = count;
		PlayerPrefs.SetInt("gunsBulletsClip" + index, count);
	}

	// Also keeps the level of the map being played.
	public static void saveLevelDefaultMode(int level)
	{
		level_DefaultMode = level;
		// Values other than 2 and 3 go to map 1 for both field and key: curMap 3 with level 5
		// writes level_DefaultMode_MAP3 = 5, while curMap 0 writes level_DefaultMode_MAP1.
		switch (curMap)
		{
			case 2: level_DefaultMode_MAP2 = level; break;
			case 3: level_DefaultMode_MAP3 = level; break;
			default: level_DefaultMode_MAP1 = level; break;
		}
		PlayerPrefs.SetInt("level_DefaultMode_MAP" + (curMap == 2 || curMap == 3 ? curMap : 1), level);
	}

	public static void saveGameMode(GameMode mode)
	{
		curMode = mode;
		PlayerPrefs.SetInt("curMode", (int)mode);
	}

	public static void saveGCount(int count)
	{
		gCount_CustomMode = count;
		PlayerPrefs.SetInt("gCount_CustomMode", count);
	}

	public static void saveSensitivityValue(float value)
	{
		sensitivityValue = value;
		PlayerPrefs.SetFloat("sensitivityValue", value);
	}

	public static void saveTerroristsIntelligent(int value)
	{
		terroristsIntelligent = value;
		PlayerPrefs.SetInt("terroristsIntelligent", value);
	}

	public static void saveShowGameDescCount(int count)
	{
		showGameDescCount = count;
		PlayerPrefs.SetInt("showGameDescCount", count);
	}
}
