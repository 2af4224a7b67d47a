/*
 * The game's states and the values its dialogs, payments and gangsters pick from. The pose
 * numbers fit the Random.Range(a, b) calls in GangsterS.cs, b excluded: each gun and group of
 * poses takes one run of numbers.
 */

public enum GameState { GAMEPLAY = 0, GAMEMENU, GAMESTORE }

public enum GameMode { DefaultMode, Custom }

public enum CrossFireState { None, CrossFire }

public enum MSGSHOW
{
	LevelModeGameOverSucess, CustomModeGameOverSucess, LevelModeGameOverFail, CustomModeGameOverFail,
	Map2Msg, Map3Msg, JihuoMsg, LBMsg,
}

// A value's name is the item string sent to openPay.
public enum PAYITEM { activate, coins12w, coins18w, coins1wgift, coins3w, coins4w, defence, glodawp, scene1, scene2 }

public enum GangsterStateS { None, Idle, ReadyFight, Hide, Fighting, Reload, FindingPlayer, Die }

public enum GunType { AK47, ShotGun }

public enum IDLE
{
	None = 0,
	Walk_Free = 1, Idle_Stand1 = 2, Idle_Stand2_ShotGun = 3, RUN_ShotGun = 4,
	Walk_Free2 = 5, Idle_Stand12 = 6, Walk_Free_AK47 = 7, RUN_AK47 = 8,
}

public enum READYFIGHT
{
	None = 0,
	Idle_Crouch_AK47 = 1, Idle_Stand_AK47 = 2, Hide_Stand_Idle_AK47 = 3,
	Idle_Crouch_ShotGun = 4, Idle_Stand_ShotGun = 5, Hide_Stand_Idle_ShotGun = 6,
}

public enum FIGHTING
{
	None = 0,
	Walk_ShootFront_AK47 = 3, Run_ShootFront_AK47 = 4, RUN_AK47 = 5,
	Stand_ShootFront_AK47 = 6, Crouch_ShootFront_AK47 = 7,
	Walk_ShootFront_ShotGun = 8, Run_ShootFront_ShotGun = 9, RUN_ShotGun = 10,
	Stand_ShootFront_ShotGun = 11, Crouch_ShootFront_ShotGun = 12,
	Walk_ShootUp_Ak47 = 13, Run_ShootUp_AK47 = 14, RUN_AK472 = 15,
	Stand_ShootUp_AK47 = 16, Crouch_ShootUp_Ak47 = 17,
	Walk_ShootUp_ShotGun = 18, Run_ShootUp_ShotGun = 19, RUN_ShotGun2 = 20,
	Stand_StootUp_ShotGun = 21, Crouch_ShootUp_ShotGun = 22,
}

public enum DIE
{
	None = 0,
	Die_Crouch_AK47 = 1, Die_Crouch_ShotGun = 2, Die_FrontDown = 3, Die_BackDown = 4, Die_LeftDown = 5, Die_RightDown = 6,
}

public enum HIDE
{
	None = 0,
	Hide_Stand_Walk_AK47 = 1, RUN_AK47 = 2,
	Hide_Stand_Walk_ShotGun = 3, RUN_ShotGun = 4,
}

public enum RELOAD
{
	None = 0,
	Run_Reload_AK47, Stand_Reload_AK47, Crouch_Reload_AK47,
	Run_Reload_ShotGun, Stand_Reload_ShotGun, Crouch_Reload_ShotGun,
}

public enum FINDINGPLAYER
{
	None = 0,
	Hide_Stand_Walk_AK47 = 1, RUN_AK47 = 2,
	Hide_Stand_Walk_ShotGun = 3, RUN_ShotGun = 4,
}
