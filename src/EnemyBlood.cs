/*
 * Drives three timed HUD overlays from messenger events: an enemy health slider, a floating kill
 * message and a sliding wave banner. Each show method stores a start time and sets a flag. Update
 * hides each overlay after 2, 1.5 or 5 seconds, moving the message up and the banner sideways
 * meanwhile, and leaving GAMEPLAY hides all of them at once. The health bar and message each have
 * two copies, and Player.bSight picks the S copy when they are shown.
 */
using UnityEngine;

public class EnemyBlood : MonoBehaviour
{
	
	public UISlider enemyBlood;
	public UISlider enemyBloodS;
	public UILabel enemyMsg;
	
	public GameObject enemyMsgObj;
	public GameObject headshotObj;
	public GameObject addbloodObj;
	public UILabel enemyMsgS;
	
	public GameObject enemyMsgSObj;
	public GameObject headshotsObj;
	public GameObject addbloodsObj;


	
	float showBloodSTime;
	bool bShowBlood = false;
	
	float showMsgSTime;
	bool bShowMsg = false;
	
	
	public UILabel wave;
	public GameObject waveobj;
	bool bShowWave;
	float showWaveSTime;
	// Use this for initialization
	void Start ()
	{
		Messenger< float >.AddListener( "showEnemyBlood", showEnemyBlood );
		Messenger< string, int >.AddListener( "showKillEnemyMsg", showKillEnemyMsg );
		Messenger< string >.AddListener( "showWave", showWave );
		
		moveVec3.x = moveVec3.z = 0;
		// Speeds scale from the 800x480 layout: on a 960-pixel-high screen the message rises 200
		// pixels per second.
		moveVec3.y = 100 * Screen.height / 480.0f;
		
		moveWave.y = moveWave.z = 0;
		moveWave.x = 480 * Screen.width / 800.0f;
		
		// Start positions are saved so each new message or banner restarts from its layout spot
		// rather than where the last one drifted.
		preMsgPos = enemyMsgObj.gameObject.transform.position;
		preMsgSPos = enemyMsgSObj.gameObject.transform.position;
		preWavePos = waveobj.gameObject.transform.position;
	}
	
	Vector3 moveVec3;
	Vector3 moveWave;
	
	private Vector3 preMsgPos;
	private Vector3 preMsgSPos;
	private Vector3 preWavePos;
	
	
	// Update is called once per frame
	void Update ()
	{
		if( GameData.gameState != GameState.GAMEPLAY ) 
		{
			if( bShowBlood )
			{
				enemyBlood.gameObject.SetActiveRecursively(false);
				enemyBloodS.gameObject.SetActiveRecursively(false);
				bShowBlood = false;
			}
			if( bShowMsg )
			{
				enemyMsgObj.gameObject.SetActiveRecursively(false);
				enemyMsgSObj.gameObject.SetActiveRecursively(false);
				bShowMsg = false;
			}
			if( bShowWave )
			{
				waveobj.gameObject.SetActiveRecursively(false);
				bShowWave = false;
			}
			return;
		}
		
		if( bShowBlood )
		{
			if( Time.time - showBloodSTime > 2.0f )
			{
				enemyBlood.gameObject.SetActiveRecursively(false);
				enemyBloodS.gameObject.SetActiveRecursively(false);
				bShowBlood = false;
			}
		}
		
		if( bShowMsg )
		{
			if( Time.time - showMsgSTime > 1.5f )
			{
				enemyMsgObj.gameObject.SetActiveRecursively(false);
				enemyMsgSObj.gameObject.SetActiveRecursively(false);
				bShowMsg = false;
			}
			else
			{
				if( enemyMsg.gameObject.active ||addbloodObj.gameObject.active  ) 
				{
					enemyMsgObj.gameObject.transform.Translate( moveVec3 * Time.deltaTime );
				}
				
				if( ( enemyMsgS.gameObject.active || addbloodsObj.gameObject.active ) )
				{
					enemyMsgSObj.gameObject.transform.Translate( moveVec3 * Time.deltaTime );
				}
			}
		}
		if( bShowWave )
		{
			if( Time.time - showWaveSTime > 5.0f ) 
			{
				waveobj.gameObject.SetActiveRecursively(false);
				bShowWave = false;
				
			}
			else
				waveobj.gameObject.transform.Translate( moveWave * Time.deltaTime );
		}
	}
	
	public void showEnemyBlood( float val )
	{
		// Zero hides both sliders but leaves the timer and flag alone. Otherwise sliderValue gets
		// val and the timer restarts, so the bar stays up until 2 seconds after the last update.
		if( val == 0 )
		{
			enemyBlood.gameObject.SetActiveRecursively(false);
			enemyBloodS.gameObject.SetActiveRecursively(false);
			
			return;
		}
		if( Player.bSight )
		{
			enemyBloodS.gameObject.SetActiveRecursively(true);
			enemyBloodS.sliderValue = val;
			enemyBlood.gameObject.SetActiveRecursively(false);	
		}
		else
		{
			enemyBloodS.gameObject.SetActiveRecursively(false);
			enemyBlood.gameObject.SetActiveRecursively(true);
			enemyBlood.sliderValue = val;	
		}
		showBloodSTime = Time.time;
		bShowBlood = true;
	}
	
	public void showKillEnemyMsg( string msg, int ic )
	{
		// ic picks the extra: 1 shows the headshot icon, 2 hides it, and any other value turns off
		// every child of the message object and then shows only the add-blood icon.
		if( Player.bSight )
		{
			enemyMsgSObj.SetActiveRecursively(true);
			enemyMsgSObj.gameObject.transform.position = preMsgSPos;
			
			enemyMsgS.text = msg;
			enemyMsgObj.gameObject.SetActiveRecursively(false);
			addbloodsObj.SetActiveRecursively(false);
			if( ic == 1 )
			{
				headshotsObj.SetActiveRecursively( true );
			}
			else if( ic == 2 )
			{
				headshotsObj.SetActiveRecursively( false );
			}
			else
			{
				foreach( Transform t in enemyMsgSObj.transform)
				{
					t.gameObject.SetActiveRecursively( false );
				}
				addbloodsObj.SetActiveRecursively( true );
			}
		}
		else
		{
			enemyMsgSObj.gameObject.SetActiveRecursively(false);
			enemyMsgObj.SetActiveRecursively(true);
			enemyMsgObj.gameObject.transform.position = preMsgPos;
			enemyMsg.text = msg;
			addbloodObj.SetActiveRecursively(false);
			if( ic == 1 )
			{
				headshotObj.SetActiveRecursively( true );
			}
			else if( ic == 2 )
			{
				headshotObj.SetActiveRecursively( false );
			}
			else
			{
				foreach( Transform t in enemyMsgObj.transform)
				{
					t.gameObject.SetActiveRecursively( false );
				}
				addbloodObj.SetActiveRecursively( true );
			}
		}
		// Each kill restarts the 1.5-second window, and the position reset above restarts the
		// rise.
		showMsgSTime = Time.time;
		bShowMsg = true;
	}

	
	public void changeColor()
	{
		// Any starting colour other than green becomes green on the first toggle.
		if( wave.color == Color.green )
			wave.color = Color.red;
		else
			wave.color = Color.green;
		
		// Reschedules itself every 0.3 s while the banner is shown. Once Update clears bShowWave,
		// the chain ends and the banner is deactivated.
		if( bShowWave )
			Invoke("changeColor", 0.3f);
		else
		{
			waveobj.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void showWave( string str )
	{
		// A new banner resets position and the 5-second timer, and its colour flashing starts 0.3
		// s later.
		wave.text = str;
		waveobj.gameObject.transform.position = preWavePos;
		bShowWave = true;
		showWaveSTime = Time.time;
		waveobj.gameObject.SetActiveRecursively(true);
		
		Invoke("changeColor", 0.3f);
	}
}
