/*
 * Drives the first-person shooter each frame: it applies a fixed fall speed, moves by keyboard off
 * Android, and reads the fire, reload and scope buttons in that priority. Firing goes shoot →
 * ReloadGun → doShoot, which spends a bullet, raycasts from the arm overlay or screen centre and
 * sends ApplyDamage to what it hits; gun index 7 throws a bomb instead. The code clears
 * enableShoot while a draw, reload or shot animation runs, and setShoot, called back by
 * SniperAnim, turns it on again, finishes a pending reload and re-enters the scope if needed.
 * initPlay must run before Update, since it sets cc, the buttons and the aim points. Static fields
 * carry life, scope and game-over state that other scripts read.
 */
using UnityEngine;

public class Player : MonoBehaviour {
    /// <summary>
    /// Prefabs for the two arm overlays; initPlay replaces each entry with its instantiated copy
    /// the first time.
    /// </summary>
    public GameObject[] armGuiTextureObjs;
	/// <summary>
	/// Static, so the overlays are created and scaled only once and kept across later initPlay
	/// calls; showArm shows texture 0 between shots and texture 1 within 0.2 s of one.
	/// </summary>
	private static GUITexture armGuiTextures0;
    private static GUITexture armGuiTextures1;
	
    /// <summary>
    /// Muzzle point for the fire effect, bomb spawn and bleed effect; each of them looks up an
    /// object named shootPos if this is unset.
    /// </summary>
    public Transform shootPos;

    private Quaternion lowerBodyDeltaRotation;
    private Quaternion qq;
	private CharacterController cc;
	private float normalMoveSpeed = 5;
	private float squatMoveSpeed = 2.5f;
	private float moveSpeed = 5;
	/// <summary>
	/// Minimum seconds between shots; static because the sound controller also reads it to decide
	/// when to restart the shot sound.
	/// </summary>
	public static float ShootingInterval = 0.2f;
	/// <summary>
	/// Time of the last shot; drives both the rate limit in shoot and the overlay swap in showArm.
	/// </summary>
	private float beginShootTime;
    private float beginFootStepTime;
    private float beginDoJump;
    /// <summary>
    /// Forward offset MoveGuns has added to gunObject, kept between 0 and about 0.015 so
    /// huiFuMoveGuns can undo it exactly.
    /// </summary>
    private float moveArmDistance = 0;

    private float rotateValue = 10;
    /// <summary>
    /// Sway speed per second; MoveGuns flips its sign to turn the sway around.
    /// </summary>
    private float stepD = 0.04f;
    private RaycastHit hit;
    /// <summary>
    /// Shared static health, written by Medical and ApplyDamage; 100 is full.
    /// </summary>
    public static int lifeValue = 100;
    private static GUITexture fireButton;
    private static GUITexture reloadButton;
    private static GUITexture sightButton;
	private Vector3 rotateVec3;
	public GameObject fireEffect;
	private ParticleSystem fireEffectParticleSystem;
	public GameObject hitWallEffect;
	public GameObject bleedEffect;
	/// <summary>
	/// Height of playerController above the character controller, captured in initPlay so DoNoHide
	/// can restore it after a crouch.
	/// </summary>
	private float ccHeight;
	public GameObject playerController;
	public GameObject gunObject;
	/// <summary>
	/// Stays off until a draw, reload or shot animation finishes and setShoot turns it back on.
	/// </summary>
	private bool enableShoot = false;
	/// <summary>
	/// Makes the next Update broadcast draw a second time after the one in initPlay.
	/// </summary>
	private bool bDraw = false;
    private bool bPressed = false;
    private float bPressedTime = 0;
	/// <summary>
	/// Set when a reload starts; setShoot refills the clip and clears it, and ReloadGun refuses to
	/// start another meanwhile.
	/// </summary>
	private bool bReload = false;
    private bool bSquat = false;
	public LayerMask layerMask;
	/// <summary>
	/// Screen point at the centre of arm texture 0, where the unscoped shot ray starts.
	/// </summary>
	private Vector3 armVec3;
	/// <summary>
	/// Screen centre, where the scoped shot ray starts.
	/// </summary>
	private Vector3 armSightVec3;
	public static bool bSight = false;
	private static GameObject sightObject;
    /// <summary>
    /// True while the scope was dropped only for a shot or reload, so setShoot knows to restore it.
    /// </summary>
    private bool bTmpSight=false;
    /// <summary>
    /// Assigned when entering the scope and reused to show the model again on leaving it.
    /// </summary>
    private GameObject sniper;
    public static bool bHide = false;
    public static bool bGameOver = false;
    public GameObject bomb;

    private void Awake()
	{
        fireEffectParticleSystem = fireEffect.GetComponent<ParticleSystem>();
	}
	
    /// <summary>
    /// Flips the inset's y against 240 and scales it by AdjustGui's factors; width and height both
    /// use xScale and are truncated to whole pixels, then y is measured down from the screen
    /// middle. Example with y 20, height 40, both scales 2 and a 480-pixel screen: y becomes
    /// (240-20-40)*2 = 360, height 80, then 240-360-80 = -200.
    /// </summary>
    private void AdjustGuiTexture(GUITexture guiTexture)
	{
		Rect pInset=guiTexture.pixelInset;
		pInset.y = (240-pInset.y-pInset.height) * AdjustGui.yScale;
		pInset.x *= AdjustGui.xScale;
		pInset.width  *= AdjustGui.xScale;
	    pInset.height *= AdjustGui.xScale;
		pInset.width = (int)(pInset.width);
		pInset.height = (int)(pInset.height);
		pInset.y = Screen.height*0.5f - pInset.y - pInset.height;
		guiTexture.pixelInset = pInset;
	}
    
	// 游戏开始时调用
    public void initPlay()
	{
		// Instantiate and cache each overlay only when its static is empty, so replaying a level
		// reuses the same objects.
		if(!armGuiTextures0)
		{
			armGuiTextureObjs[0] = (GameObject)Instantiate(armGuiTextureObjs[0]);	
			armGuiTextures0 = armGuiTextureObjs[0].GetComponent<GUITexture>();
			AdjustGuiTexture(armGuiTextures0);
		}
        if (!armGuiTextures1)
        {
			armGuiTextureObjs[1]=(GameObject)Instantiate(armGuiTextureObjs[1]);
            armGuiTextures1 = armGuiTextureObjs[1].GetComponent<GUITexture>();
			AdjustGuiTexture(armGuiTextures1);
        }
		armVec3 = new Vector3(armGuiTextures0.pixelInset.x+armGuiTextures0.pixelInset.width*0.5f,
		            armGuiTextures0.pixelInset.y+armGuiTextures0.pixelInset.height*0.5f,0);
		armSightVec3.x = UnityEngine.Screen.width*0.5f;
		armSightVec3.y = UnityEngine.Screen.height*0.5f;
		armSightVec3.z = 0;
        cc = GetComponent<CharacterController>();
        // The standing view height; in cover the view is 0.7 lower, so it is kept from before.
        if (!bSquat)
            ccHeight = playerController.transform.position.y-cc.transform.position.y;
		
		// Buttons and the scope overlay are found by name once and cached in statics.
		if(!fireButton)
		{
			fireButton = GameObject.Find("FireButton").GetComponent<GUITexture>();
		}
        
		if(!reloadButton)
		{
			reloadButton = GameObject.Find("Reload").GetComponent<GUITexture>();
		}
        
		if(!sightButton)
		{
			sightButton = GameObject.Find("SwitchShoot").GetComponent<GUITexture>();
		}
		
       	if(!sightObject)
		{
			sightObject = GameObject.Find("Sight");
		}
		
		// Every start is unscoped with the scope overlay hidden.
		sightObject.SetActiveRecursively(false);

		
		// Shooting stays off until the draw animation ends and SniperAnim calls setShoot.
		enableShoot=false;
		bDraw=true;
		bSight = false;
		// SniperAnim.draw starts the draw animation, or deploys a bomb for gun index 7.
		BroadcastMessage("draw", SendMessageOptions.DontRequireReceiver);		
		BroadcastMessage("BoltpullSound");
    }
	
	public void setShoot(bool b)
	{
		// Called when a child animation ends. It re-enters the scope if it was dropped only for
		// the shot or reload, then completes a pending reload: the current gun's bullets are
		// refilled to its per-clip size and one clip is saved as used. Example: 0 bullets, 30 per
		// clip and 3 clips become 30 bullets and 2 clips.
		enableShoot = b;
		
        if(bTmpSight)
        {
            // switchSightOrNo reads bSight, so it must be set first.
            bSight = true;
            switchSightOrNo();
            bTmpSight=false;
        }
        
		if(bReload)
		{
			GameData.gunBullets[GameData.curSelectedGun]=GameData.gunsBulletsPerClip[GameData.curSelectedGun];
			GameData.saveGunBulletsClip(GameData.curSelectedGun,GameData.gunsBulletsClip[GameData.curSelectedGun]-1);
			Messenger.Broadcast("updatePlayData");
			bReload=false;
		}
	}
	
    // 死亡
    public void PlayerDie()
    {
        // The static flag makes later ApplyDamage calls return at once.
        bGameOver = true;
        lifeValue = 0;
        Messenger.Broadcast("FailLevel");
    }

	//	每一帧调用
    void Update()
    {
        // Nothing runs outside the GAMEPLAY state, so menus freeze the player.
        if(GameData.gameState!=GameState.GAMEPLAY)
            return ;	

		// While airborne, fall at a fixed 5.1 units per second.
		if(!cc.isGrounded)
		{
			cc.Move((Vector3.down)*5.1f*Time.deltaTime);
		}
		
		// Arm overlays are only updated unscoped; in the scope switchSightOrNo has hidden them.
		if(!bSight)
		{
			showArm();
		}
		
		if(bDraw)
		{
			BroadcastMessage("draw", SendMessageOptions.DontRequireReceiver);
			bDraw=false;
		}

        // The else chain moves in one direction per frame, with W winning over S, A and D.
        if (Application.platform != RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.W))
            {
                Vector3 worldForward = playerController.transform.TransformDirection(Vector3.forward);
                cc.Move(worldForward * Time.deltaTime * moveSpeed);
            }
            else if (Input.GetKey(KeyCode.S))
            {
                Vector3 worldForward = playerController.transform.TransformDirection(Vector3.back);
                cc.Move(worldForward * Time.deltaTime * moveSpeed);
            }
            else if (Input.GetKey(KeyCode.A))
            {
                Vector3 worldForward = playerController.transform.TransformDirection(Vector3.left);
                cc.Move(worldForward * Time.deltaTime * moveSpeed);
            }
            else if (Input.GetKey(KeyCode.D))
            {
                Vector3 worldForward = playerController.transform.TransformDirection(Vector3.right);
                cc.Move(worldForward * Time.deltaTime * moveSpeed);
            }
        }
        else
        {
        }
		
		// Only one button acts per frame: fire before reload before scope.
		if(GameData.hitGuiTexture(fireButton))
		{
			shoot();
            Messenger.Broadcast("updatePlayData");
		}
		else if(GameData.hitGuiTexture(reloadButton))
		{
            // true forces a reload even with bullets left, unless the clip is already full.
            ReloadGun(true);
			Messenger.Broadcast("buttonClick");
			Messenger.Broadcast("updatePlayData");
		}
		else if(GameData.hitGuiTexture(sightButton))
		{
			Messenger.Broadcast("SwitchShotSound");
			// The scope toggles only for guns where isJuji is true, and not while bTmpSight waits
			// for setShoot to restore it.
			if(isJuji() && !bTmpSight)
			{
				bSight=!bSight;
				switchSightOrNo();
			}
		}
    }
	
	private void DoTmpNoSight(bool reload=false)
	{
		// Leaves the scope for the length of an animation and blocks shooting, marking bTmpSight
		// so setShoot can re-enter it. Gun index 5 keeps the scope after a shot and drops it only
		// for a reload; guns where isJuji is false are untouched.
		if(GameData.curSelectedGun == 5 && !reload)
		{
			return ;
		}
        if (isJuji())
        {
            if (bSight)
            {
                bSight = false;
                switchSightOrNo();
                bTmpSight = true;
            }

            enableShoot = false;
        }
	}
    
	private bool isJuji()
	{
		// True for every gun index except 6 and 7.
		if(GameData.curSelectedGun != 6 && GameData.curSelectedGun != 7)
		{
			return true;
		}
		return false;		
	}
	
    private void switchSightOrNo()
    {
        // Scoped, the main camera takes CameraSight's rotation and GameData.fov, the scope overlay
        // shows, the Sniper object and arm overlays hide, and shooting is allowed; unscoped, it
        // returns to CameraMain's rotation and a field of view of 60. The unscoped branch shows
        // the sniper object cached by an earlier scoped call.
        if (bSight)
        {            
			GameObject cameraSight = GameObject.Find("CameraSight");
			Camera.mainCamera.transform.rotation=cameraSight.transform.rotation;
			Camera.mainCamera.fov = GameData.fov;
            sightObject.SetActiveRecursively(true);
			sniper=GameObject.Find("Sniper");
			sniper.SetActiveRecursively(false);
			armGuiTextures0.enabled = false;
			armGuiTextures1.enabled = false;
			enableShoot = true;            
        }
        else
        {
			GameObject cameraMain = GameObject.Find("CameraMain");
			Camera.mainCamera.transform.rotation=cameraMain.transform.rotation;
			Camera.mainCamera.fov = 60;
            sightObject.SetActiveRecursively(false);
			sniper.SetActiveRecursively(true);
        }
    }
    
    public void DoHide()
    {
        // Crouches: moves to the map's hide marker, found by the tag PlayerHidePos plus curMap
        // (map 2 gives PlayerHidePos2), lowers the view 0.7 units and halves the speed.
        transform.position = GameObject.FindGameObjectWithTag("PlayerHidePos"+GameData.curMap).transform.position;
        Vector3 tt = playerController.transform.position;
        tt.y -= 0.7f;
        playerController.transform.position=tt;
        moveSpeed = squatMoveSpeed;
        bSquat = true;

    }
    
    public void DoNoHide()
    {
        // Sets the view height from ccHeight rather than adding 0.7 back, so the result is the
        // same however many times DoHide ran.
        transform.position=GameObject.FindGameObjectWithTag("PlayerPos" + GameData.curMap).transform.position;

        Vector3 tt=playerController.transform.position;
        tt.y=cc.transform.position.y + ccHeight;
        playerController.transform.position=tt;
        moveSpeed=normalMoveSpeed;
        bSquat=false;
    }
	
	private bool ReloadGun(bool force)
	{
		// Returns true when it has handled the trigger pull instead of a shot, so shoot stops.
		// Unforced, it acts only on an empty gun; forced, it acts unless the clip is full. With
		// clips left it starts the reload animation and sound and blocks shooting until setShoot;
		// with none it shows notice 3, broadcasts dryFire and, for gun 6, plays the empty
		// animation. Example: 5 of 30 bullets, forced, 2 clips: the reload begins and true is
		// returned.
		if(bReload)
			return false;
			
        if(force || GameData.gunBullets[GameData.curSelectedGun]==0)
		{
			if(force && GameData.gunBullets[GameData.curSelectedGun]==GameData.gunsBulletsPerClip[GameData.curSelectedGun])
			{
				return false;
			}
			
			if(GameData.gunsBulletsClip[GameData.curSelectedGun]>0)
			{
				// Passing true makes gun index 5 drop the scope for the reload too.
				DoTmpNoSight(true);
                bReload = true;
			    BroadcastMessage("reload", SendMessageOptions.DontRequireReceiver);
                BroadcastMessage("ClipSound", SendMessageOptions.DontRequireReceiver);
                enableShoot = false;
			}
			else
			{
				//showmessage
                Messenger<int,string>.Broadcast("showMsg",3,string.Empty);
				Messenger.Broadcast("dryFire");
				if(GameData.curSelectedGun == 6)
				{
					BroadcastMessage("shootEmpty", SendMessageOptions.DontRequireReceiver);
				}
			}			
			return true;
		}
		return false;
    }
	
	private void shoot()
	{
        // Checks in order: shooting enabled, no reload needed, and at least ShootingInterval since
        // the last shot. Example: last shot at 1.00 s, now 1.15 s, interval 0.2 s, so nothing
        // fires.
        if (!enableShoot)
            return;

        if (ReloadGun(false))
            return;
                    
        if (Time.time - beginShootTime >= ShootingInterval)
        {
            doShoot();
        }
    }
	
    private void doShoot()
    {
		// Spends the bullet and stamps the time before anything else, so showArm and the rate
		// limit see this shot.
		GameData.gunBullets[GameData.curSelectedGun]--;
		beginShootTime = Time.time;

        // Every gun but index 7 fires a ray; 7 takes the bomb path below.
        if (GameData.curSelectedGun !=7)
		{
			// The muzzle flash plays only outside the scope.
			if(!bSight)
			{
				if (!shootPos)
				{
	                shootPos = GameObject.Find("shootPos").transform;
					
				}
				
				fireEffect.transform.position = shootPos.position;
				fireEffect.transform.rotation = shootPos.rotation;
           		fireEffectParticleSystem.Play();			
			}

	        Ray ray;
			// Scoped shots aim at the screen centre, unscoped ones at the arm overlay's centre.
			if(bSight)
			{
				ray = Camera.main.ScreenPointToRay(armSightVec3);
			}
			else
			{
				ray = Camera.main.ScreenPointToRay(armVec3);
			}

			// Dispatch on the tag of the first hit in layerMask: head hits pass true and body hits
			// false to the target's ApplyDamage, a Medical object is sent ApplyDamage so it heals
			// the player, and anything else only gets the impact effect.
			if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))//split gunlayer
	        {
	            if (hit.collider.gameObject.tag == "GangsterHead")
	            {
					Instantiate(bleedEffect, hit.point, Camera.main.transform.rotation);
	                hit.collider.gameObject.SendMessageUpwards("ApplyDamage", true);
	            }
				else if (hit.collider.gameObject.tag == "GangsterBody")
	            {
					Instantiate(bleedEffect, hit.point, Camera.main.transform.rotation);
	                hit.collider.gameObject.SendMessageUpwards("ApplyDamage", false);
	            }
	            else if (hit.collider.gameObject.tag == "Medical")
	            {
					Instantiate(hitWallEffect, hit.point, Camera.main.transform.rotation);
	                hit.collider.gameObject.SendMessage("ApplyDamage");
	            }
				else
				{
					Instantiate(hitWallEffect, hit.point, Camera.main.transform.rotation);
				}
	        }
			// Drops the scope for the shot and starts the shot animation, whose end calls
			// setShoot.
			ShootSoundAndAnim();
			BroadcastMessage("ShootSound", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
            // The bomb spawns after 1.4 s, while SniperAnim's throw animation, started at 1.2 s,
            // plays; shooting stays off until the animation callback.
            Invoke("ThrowBomb",1.4f);
            enableShoot = false;
            BroadcastMessage("shoot1", SendMessageOptions.DontRequireReceiver);
		}
    }
    
	private void ShootSoundAndAnim()
	{
		DoTmpNoSight();
		BroadcastMessage("shoot1", SendMessageOptions.DontRequireReceiver);
	}

    // 玩家被击中
    public void ApplyDamage(float damage)
    {
        if (bGameOver)
            return;
		
		// Damage is scaled by GameData.defensePowerxs and the result truncated toward zero: life
		// 100, damage 15 and a factor of 0.5 give 100-7.5 = 92.5, stored as 92.
		float subV = damage*GameData.defensePowerxs;
        lifeValue = (int)(lifeValue- subV);
        // At zero or below the player dies, but the bleed effect and data update below still run
        // for this hit.
        if (lifeValue <= 0)
        {
            PlayerDie();
        }
		
		// The bleed effect uses the muzzle's x and y with the player's own z.
		if (!shootPos)
			shootPos = GameObject.Find("shootPos").transform;
		Vector3 tt = transform.position;
		tt.y = shootPos.position.y;
		tt.x = shootPos.position.x;
		Instantiate(bleedEffect, tt, Camera.main.transform.rotation);
		
		Messenger.Broadcast("updatePlayData");
    }
	
	//武器的动作
	private void MoveGuns()
	{
        // Sways gunObject along its forward axis: each frame moves deltaTime*stepD, capped at
        // 0.015 a frame, and stepD reverses once the total reaches 0.015 or returns to 0. Example:
        // at 50 fps a step is 0.0008, so one way takes about 19 frames.
        float f = Time.deltaTime * stepD;
        if (Mathf.Abs(f) > 0.016f)
        {
            if (f < 0)
                f = -0.015f;
            else
                f = 0.015f;
        }
		moveArmDistance += f;
        gunObject.transform.Translate(Vector3.forward * f);
		if(moveArmDistance>=0.015f)
		{
			stepD = - Mathf.Abs(stepD);		
		}
		else if(moveArmDistance <= 0)
		{
			stepD = Mathf.Abs(stepD); 
		}
	}
	
	private void huiFuMoveGuns()
	{
		// Moves the gun back by the whole sway offset so it returns to rest; with no offset there
		// is nothing to undo.
		if(moveArmDistance==0)
		{
			return;
		}
		gunObject.transform.Translate(Vector3.forward * -moveArmDistance);
		moveArmDistance=0;
	}
	
	private void showArm()
	{
		// For 0.2 s after a shot the second arm overlay replaces the first; this constant is
		// separate from ShootingInterval.
		if(Time.time-beginShootTime>=0.2f)
		{
			armGuiTextures1.enabled = false;
			armGuiTextures0.enabled = true;
		}
		else
		{
			armGuiTextures0.enabled = false;
			armGuiTextures1.enabled = true;			
		}
	}
    
	// 扔炸弹
	private void ThrowBomb()
	{
        // Spawns the bomb at the muzzle and pushes it with a force of 2500 along
        // GameSniper.playerController's forward; the bomb prefab needs a Rigidbody.
        if (!shootPos)
            shootPos = GameObject.Find("shootPos").transform;
        GameObject bombObject = (GameObject)Instantiate(bomb, shootPos.transform.position, Quaternion.identity);
        bombObject.rigidbody.AddForce((GameSniper.playerController.forward) * 2500);
	}
}
