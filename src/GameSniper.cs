using UnityEngine;

/// <summary>
/// The round's driver on the object named "GameSniper": it starts a round, pops the fail dialog
/// and switches the gun in hand. playerController is the view the player looks through.
/// </summary>
public class GameSniper : MonoBehaviour
{
	public static Transform playerController;
	public static CrossFireState crossFireState = CrossFireState.None;

	public Player player;
	public GameObject view;
	/// <summary>The gun models under "Sniper", one a gun index.</summary>
	public GameObject[] guns;

	void Awake()
	{
		playerController = view.transform;
	}

	void Start()
	{
		Messenger.AddListener("startGame", startGame);
		Messenger.AddListener("FailLevel", FailLevel);
		Messenger<int>.AddListener("switchWeapon", switchWeapon);
	}

	void startGame()
	{
		Player.bGameOver = false;
		Player.lifeValue = 100;
		player.transform.position = GameObject.FindGameObjectWithTag("PlayerPos" + GameData.curMap).transform.position;
		showGun(GameData.curSelectedGun);
		player.initPlay();
		Messenger.Broadcast("makeGangsters");
		Messenger.Broadcast("updatePlayData");
	}

	void FailLevel()
	{
		if (GameData.curMode == GameMode.DefaultMode)
			Messenger<MSGSHOW>.Broadcast("PopMsg", MSGSHOW.LevelModeGameOverFail);
		else
			Messenger<MSGSHOW>.Broadcast("PopMsg", MSGSHOW.CustomModeGameOverFail);
	}

	void switchWeapon(int gunIndex)
	{
		GameData.curSelectedGun = gunIndex;
		showGun(gunIndex);
		player.initPlay();
	}

	void showGun(int gunIndex)
	{
		for (int i = 0; i < guns.Length; i++)
		{
			guns[i].SetActiveRecursively(i == gunIndex);
		}
	}
}
