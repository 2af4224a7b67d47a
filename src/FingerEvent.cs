/*
 * Turns a one-finger drag into rotation of GameSniper.playerController while the game is in
 * GAMEPLAY. A move begin records the finger; each move rotates by the offset since the previous
 * event and zeroes roll; the end clears tracking. A beginFingerIndex of -1 means no finger is
 * tracked. Touches that start right of xBJ are not tracked and disable dragging until a move ends.
 */
using UnityEngine;

public class FingerEvent : MonoBehaviour {
	private int beginFingerIndex = -1;
	private Vector2 beginFingerPos;
	public static float xRotateValue = 0;
	
	public static float yRotateValue;
	
	Quaternion lowerBodyDeltaRotation;
	Quaternion lowerBodyDeltaRotation2;
	
	Vector3 rotateVec3;
	
	public float xS;
	float xSS;
	private bool bFingerMoveEnable = true;
	
	private float xBJ = 750.0f;
	void Start () {
		// Scales to an 800-pixel reference width: on a 1600-wide screen xSS is 0.5 and xBJ becomes
		// 1500.
		xSS = xS = 800.0f / Screen.width;
		xBJ *= Screen.width / 800.0f;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void FingerMoveEnable()
	{
		bFingerMoveEnable = true;
	}
	
	public void FingerMoveDisable()
	{
		bFingerMoveEnable = false;
	}
	
	void OnEnable()
    {
        Debug.Log("Registering finger gesture events from C# script");
        FingerGestures.OnFingerMoveBegin += this.FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
    }
	
	void OnDisable()
    {
        FingerGestures.OnFingerMoveBegin -= this.FingerGestures_OnFingerMoveBegin;
        FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
        FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
    }
	

    void FingerGestures_OnFingerMoveBegin(int fingerIndex, Vector2 fingerPos)
    {
		if( beginFingerIndex == -1 )
		{
			if( fingerPos.x > xBJ )
			{
				bFingerMoveEnable = false;
				return;
			}
			beginFingerPos = fingerPos;
			beginFingerIndex = fingerIndex;
		}

    }

	void PlayerControllerRotate( Vector2 fingerPos )
	{
		// E.g. xSS 0.5, fov 60, sensitivity 1: xS ≈ 0.5, so a 10-pixel drag right yaws about 5
		// degrees. A narrower fov turns more slowly.
		xS = xSS * Camera.mainCamera.fov * 0.0167f * GameData.sensitivityValue;
		float xRotate = -(fingerPos.y - beginFingerPos.y) * xS;
        float yRotate = (fingerPos.x - beginFingerPos.x) * xS;
        GameSniper.playerController.Rotate(xRotate,yRotate, 0);
		
		Transform tr =  GameSniper.playerController.transform;
        rotateVec3 = tr.eulerAngles;
        // Pitch and yaw about local axes add roll over time, so z is zeroed after every step.
        rotateVec3.z = 0;
        tr.eulerAngles = rotateVec3;
        beginFingerPos = fingerPos;
	}
    void FingerGestures_OnFingerMove(int fingerIndex, Vector2 fingerPos)
    {
		// Outside play the tracked finger's position is kept, so play turns only by later moves.
		if( beginFingerIndex == fingerIndex && GameData.gameState != GameState.GAMEPLAY )
			beginFingerPos = fingerPos;
		if(!GameSniper.playerController  || GameData.gameState != GameState.GAMEPLAY )return;
		
		if( beginFingerIndex == fingerIndex && bFingerMoveEnable)
		{
			PlayerControllerRotate( fingerPos );
			return;
		}
    }

    void FingerGestures_OnFingerMoveEnd(int fingerIndex, Vector2 fingerPos)
    {
		if( beginFingerIndex == fingerIndex )
		{
			beginFingerIndex = -1;
		}
		
		if(!GameSniper.playerController  )return;
		// This is also true when an untracked finger ends while none is tracked, which re-enables
		// dragging after a right-edge touch.
		if( beginFingerIndex == -1 )
		{
			Transform tr =  GameSniper.playerController.transform;
	        rotateVec3 = tr.eulerAngles;
	        rotateVec3.z = 0;
	        tr.eulerAngles = rotateVec3;
			bFingerMoveEnable = true;
		}
    }

}
