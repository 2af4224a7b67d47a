/*
 * Runs one enemy gangster: at start it picks a gun, a clip size and a set of random stats scaled
 * by difficulty (defense, attack force, hit chance, how often it moves while fighting, coin
 * reward). Each Update, while the game state is GAMEPLAY, the game is not over and no message is
 * shown, three steps run in order. DoPlay re-chooses and plays animation sub-states at most every
 * 0.2 seconds. DoNavMeshAgent steers the NavMeshAgent for the current gState. DoAI moves gangsters
 * into Fighting or Hide once crossfire has begun. Hits arrive through ApplyDamage, and Killed then
 * subtracts health, pays coins, counts the kill and asks for the next wave or level when no
 * gangsters are left. Patrol and hide points, the player lookups, the crossfire flag and the
 * fighting quota counters are static, so all gangsters share them.
 */
using UnityEngine;

public class GangsterS : MonoBehaviour 
{
    private CharacterController cc;
    /// <summary>
    /// Muzzle effect object; ShootGun moves it to shootPos and replays its particle system on every
    /// shot.
    /// </summary>
    public GameObject fireEffect;
    public Transform ak47ShootPos;
    public Transform shotGunShootPos;

    ParticleSystem fireEffectParticleSystem;
    /// <summary>
    /// Muzzle of the chosen gun. ShootGun places the fire effect here, and FindPlayer starts its
    /// line-of-sight check from here, so it must be set in Start before either runs.
    /// </summary>
    Transform shootPos;
    
    /// <summary>
    /// Top-level state. DoPlay, DoNavMeshAgent and DoAI all switch on it, and ShootGun, FindPlayer,
    /// DoHide, ApplyDamage, ReloadComplete and Killed all write to it.
    /// </summary>
    public GangsterStateS gState;

    /// <summary>
    /// Each sub-state field holds the chosen animation variant for its state; a value of None tells
    /// DoPlay to roll a new variant next time. The numeric ranges DoPlay uses rely on the order of
    /// these enums.
    /// </summary>
    public IDLE gIdle;
    public READYFIGHT gReadyFight;
    public FIGHTING gFighting;
    DIE gDie;
    public HIDE gHide;
    RELOAD gReload;
    public FINDINGPLAYER gFindingPlayer;


    public GameObject ak47Obj;
    public GameObject shotGunObj;
    public GameObject bfObj;

    /// <summary>
    /// Agent that moves the gangster. Walking variants set its speed to 1.8 and running variants
    /// set it to 3.5.
    /// </summary>
    NavMeshAgent man;
    /// <summary>
    /// Current walk destination. It is cleared on arrival or when the search timer runs out, and
    /// DoNavMeshAgent then picks a fresh random point on the next frame.
    /// </summary>
    Transform moveTarget;
    Transform hideTarget;
    /// <summary>
    /// Shared by all gangsters. Each array is filled only while it is null, so every later gangster
    /// reuses the points found by the first one, using that gangster's map-suffixed tag.
    /// </summary>
    public static  GameObject[] gangsterPoints;
    public static GameObject[] hidePoints;

	// Use this for initialization
	void Start () 
    {
        cc = GetComponent <CharacterController>(); 

        // The particle system is cached here so ShootGun does not call GetComponent on each shot.
        fireEffectParticleSystem =fireEffect.GetComponent <ParticleSystem>();
        

        // The integer Random.Range excludes its maximum, so this yields 0 or 1 with equal chance.
        // The else branch below covers any value other than AK47.
        gunType = (GunType)Random.Range(0,2);

        if(gunType ==GunType.AK47)
        {
            // Hides the other gun's model. The clip sizes set here (20 and 12) are the same ones
            // ReloadComplete restores.
            shotGunObj.SetActiveRecursively(false);

            bulletsPerClip = 20;

            shootPos = ak47ShootPos;
        }
        else
        {
           
            ak47Obj.SetActiveRecursively(false);

            bulletsPerClip = 12;

            shootPos = shotGunShootPos;
        }


        // The lookup runs only once across all instances, because the arrays are static.
        if (gangsterPoints == null)
        {
            gangsterPoints = GameObject.FindGameObjectsWithTag("GangstersPoint"+GameData.curMap);
        }

        if (hidePoints == null)
        {
            hidePoints = GameObject.FindGameObjectsWithTag("GangstersHidePoint"+GameData.curMap);
        }
     

        man = GetComponent <NavMeshAgent>();

        BfTexture();


        // Difficulty level: the level number in default mode, otherwise the chosen intelligence
        // setting.
        int _level = 0;
        if (GameData.curMode == GameMode.DefaultMode)
        {
            _level = GameData.level_DefaultMode;
        }
        else
        {
            _level = GameData.terroristsIntelligent;
        }

        // defenseMin is the lowest possible damage multiplier. For example, level 10 gives 1 - 0.5
        // = 0.5. The clamp holds it at 0.2 from level 16 upward.
        float defenseMin = 1.0f - _level * 0.05f;
        if (defenseMin < 0.2f)
        {
            defenseMin = 0.2f;
        }

        // Killed multiplies incoming damage by defense, so a lower value makes a tougher gangster.
        // The float Random.Range includes both ends, so an activated game gives a value from
        // defenseMin to 1.1.
        if (!GameData.bGameActivate)
        { 
            defense = 1;
        }
        else
        {
            defense = Random.Range(defenseMin, 1.1f);
        }
        // Levels 0 to 2 always get full damage, overriding the random roll above.
        if (_level<=2)
        {
            defense =1;
        }

        // Chance to pick a moving fight variant. Level 5 gives a cap of 0.2, and the 0.5 cap is
        // reached at level 20. This field is static, so each new gangster's roll replaces the
        // value that all gangsters read.
        moveFight = _level * 0.02f + 0.1f;
        if (moveFight>0.5f)
        {
            moveFight = 0.5f;
        }
        moveFight = Random.Range(0.1f, moveFight);

        // Level 5 gives 0.35, and the 0.8 cap is reached at level 14. The value is then rolled
        // within 0.1 to the cap, and like moveFight it is static and overwritten by each new
        // gangster.
        moveToMoveFight = _level * 0.05f + 0.1f;
        if (moveToMoveFight >= 0.8f)
        {
            moveToMoveFight = 0.8f;
        }
        moveToMoveFight = Random.Range(0.1f, moveToMoveFight);


        // Damage dealt to the player per hit. Level 10 gives 5 + 2 = 7, rolled within 5 to 7;
        // level 2 gives 2.9, rolled within 2.5 to 2.9. The 45 cap would need level 200. A game
        // that is not activated always uses 2.5.
        float attackforceMin =5;
        if (_level<=2)
        {
            attackforceMin = 2.5f;
        }
        attackforce = _level * 0.2f + attackforceMin;
        if (attackforce > 45)
        {
            attackforce = 45;
        }
        if (!GameData.bGameActivate)
        {
            attackforce = 2.5f;
        }
        else
        {
            attackforce = Random.Range(attackforceMin, attackforce);
        }
     
        // Chance that a shot hurts the player. Level 10 gives 0.6, and the 0.8 cap is passed from
        // level 24. The final value is rolled within 0.45 to the cap.
        hitPlayRandom = 0.45f + _level * 0.015f;
        
        if (hitPlayRandom > 0.8f)
        {
            hitPlayRandom = 0.8f;
        }
        hitPlayRandom = Random.Range(0.45f, hitPlayRandom);


        // Tougher gangsters pay more. In default mode, defense 0.5 gives (int)10 = 10 coins, then
        // 200 after the multiply by 20. Defense 1.1 gives (int)4.54 = 4, then 80. The cast
        // truncates before the multiply, so rewards come in steps of 20.
        if (GameData.curMode == GameMode.DefaultMode)
        {
            rewardCoins = (int)(5.0f / defense);
        }
        else
        {
            rewardCoins = (int)(4.0f / defense);
        }

        rewardCoins *= 20;

        // Map bonus: map 2 adds half (200 becomes 300), and map 3 doubles (200 becomes 400).
        // Killed later adds 30 percent for a headshot.
        if (GameData.curMap == 2)
        {
            rewardCoins += (int)(rewardCoins * 0.5f);
        }
        else if (GameData.curMap == 3)
        {
            rewardCoins += rewardCoins;
        }
    }



    /// <summary>
    /// Gives the bfObj renderer one of three textures at random. Random.Range(0, 3) yields 0 to 2,
    /// so every roll matches a case.
    /// </summary>
    void BfTexture()
    {
        int _index = Random.Range(0, 3);
        switch (_index)
        { 
            case 0:
                bfObj.renderer.material.mainTexture = (Texture)Resources.Load("JuJi_BangFei");
                break;

            case 1:
                bfObj.renderer.material.mainTexture = (Texture)Resources.Load("JuJi_BangFei_02");
                break;
            case 2:
                bfObj.renderer.material.mainTexture = (Texture)Resources.Load("JuJi_BangFei_03");
                break;

        }
       
    }


    /// <summary>
    /// The default is overwritten by the random pick in Start.
    /// </summary>
    GunType gunType = GunType.ShotGun;

    /// <summary>
    /// Health starts at 100. Killed broadcasts 0.01 * gBlood, so the health bar receives a fraction
    /// from 0 to 1.
    /// </summary>
    float gBlood =100;
    float defense = 1;
    float attackforce = 5;
    float hitPlayRandom = 0.5f;

    /// <summary>
    /// Length of the current timed phase, measured from starTime. The idle, fighting and
    /// finding-player phases all reuse this field.
    /// </summary>
    float TIMELONG = 10.5f;
    /// <summary>
    /// Seconds between shots. The initial 10 lasts until setGunProperty first runs in a fighting or
    /// search frame.
    /// </summary>
    float shootTimeInterval = 10;
    /// <summary>
    /// Rounds left in the clip. ShootGun counts it down, and at zero or below it switches to
    /// Reload.
    /// </summary>
    float bulletsPerClip = 20;
    /// <summary>
    /// When false, DoPlay always takes the first fighting range, the one chosen with probability
    /// moveFight.
    /// </summary>
    bool bShootPlayer = true;
    /// <summary>
    /// Quota of gangsters that DoAI may put into Fighting at once; it is compared with
    /// hasFightingGCount.
    /// </summary>
    public static int fightingGCount =1 ;
    static int readyFightGCount = 2;
    static float moveFight = 0.3f;
    static float moveToMoveFight = 0.15f;


    /// <summary>
    /// Rolls a new shot interval: 0.5 to 1.1 seconds for the AK47, 0.8 to 1.5 otherwise. It runs
    /// every fighting or search frame, so ShootGun fires on the first frame whose fresh roll is no
    /// more than the time since the last shot.
    /// </summary>
    void setGunProperty()
    {
        

        if (gunType == GunType.AK47)
        {
            shootTimeInterval = Random.Range(0.5f, 1.1f);
           
        }
        else
        {
            shootTimeInterval = Random.Range(0.8f, 1.5f);
        }
    }

    int rewardCoins = 0;
    /// <summary>
    /// Player object found by the name "_Player" on first use. It is static, so the first
    /// gangster's lookup serves all of them.
    /// </summary>
    static GameObject playerObj;
	 /// <summary>
	 /// While play is halted, the agent is stopped so gangsters do not keep walking. Otherwise,
	 /// animation updates are throttled, while steering and AI run every frame in that order.
	 /// </summary>
	 void Update () 
     {
         if (GameData.gameState != GameState.GAMEPLAY||Player.bGameOver||Msg.bShowMsg)
         {
             if (man)
             {
                 man.Stop();
             }
           
             return;
         }

         // A gangster with no state starts idling only before crossfire. After crossfire begins,
         // gangsters still at None are left for DoAI, which sends them to Fighting or Hide.
         if (gState ==  GangsterStateS.None &&GameSniper .crossFireState ==CrossFireState .None )
         {
             gState = GangsterStateS.Idle;
         }
         else
         { 
         
         }


         // Caps DoPlay at about five calls a second. Sub-state rolls and animation messages
         // therefore happen less often than steering.
         if (Time.time - DoPlayTime >0.2f)
         {
               DoPlay();

               DoPlayTime = Time.time;
         }

         DoNavMeshAgent();

         DoAI();

	}


    /// <summary>
    /// For the current gState, a sub-state that is None gets a random variant from the range for
    /// this gang member's gun. The matching Play method then sends the animation. The integer
    /// ranges exclude their maximum, so (5, 9) yields 5 to 8.
    /// </summary>
    void DoPlay()
    {
        switch (gState)
        {
            case GangsterStateS.Idle:
                {
                    if (gIdle == IDLE.None)
                    {
                        if (gunType ==GunType.AK47)
                        {
                            // The AK47 idles use enum values 5 to 8, and the other gun uses 1 to
                            // 4.
                            gIdle = (IDLE)Random.Range(5, 9);
                        }
                        else
                        {
                            gIdle = (IDLE)Random.Range(1, 5);
                        }
                    }


                    PlayIdle();
                    break;
                }
   
            case GangsterStateS.ReadyFight:
                {
                    if (gReadyFight == READYFIGHT.None)
                    {
                        if (gunType ==GunType.AK47)
                        {
                            // Values 1 to 3 go to the AK47 and 4 to 6 to the other gun, matching
                            // the six cases in PlayReadyFight.
                            gReadyFight = (READYFIGHT)Random.Range(1, 4);
                        }
                        else
                        {
                            gReadyFight = (READYFIGHT)Random.Range(4, 7);
                        
                        }
                        
                    }

                    PlayReadyFight();
                   
                    break;
                }
            case GangsterStateS.Hide:
                {
                    if (gHide == HIDE.None)
                    {
                        if (gunType == GunType.AK47)
                        {
                            gHide = (HIDE)Random.Range(1, 3);
                        }
                        else
                        {
                            gHide = (HIDE)Random.Range(3, 5);

                        }
                    }

                    PlayHide();
                    break;
                }
            case GangsterStateS.Fighting:
                {
                    if (gFighting == FIGHTING.None)
                    {
                        // When bLookDownMap is set, the rolls come from 13 to 22; otherwise from 3
                        // to 12. In each group, the second range is the one DoNavMeshAgentFighting
                        // switches to when a move ends.
                        if (GameData.bLookDownMap)
                        {
                            if (gunType ==GunType.AK47)
                            {
                                // With probability moveFight, or always when bShootPlayer is
                                // false, the first range is used. For example, with moveFight 0.3,
                                // about three rolls in ten land in 13 to 15 and the rest in 16 or
                                // 17.
                                if (Random.value < moveFight || !bShootPlayer)
                                {
                                    gFighting = (FIGHTING)Random.Range(13, 16);
                                }
                                else
                                {
                                    gFighting = (FIGHTING)Random.Range(16, 18);
                                }




                            }
                            else
                            {

                                if (Random.value < moveFight || !bShootPlayer)
                                {
                                    gFighting = (FIGHTING)Random.Range(18, 21);
                                }
                                else
                                {
                                    gFighting = (FIGHTING)Random.Range(21, 23);
                                }
                            
                            }

                        }
                        else
                        {

                            if (gunType == GunType.AK47)
                            {
                                if (Random.value < moveFight || !bShootPlayer)
                                {
                                    gFighting = (FIGHTING)Random.Range(3, 6);
                                }
                                else
                                {
                                    gFighting = (FIGHTING)Random.Range(6, 8);
                                }




                            }
                            else
                            {
                                if (Random.value < moveFight || !bShootPlayer)
                                {
                                    gFighting = (FIGHTING)Random.Range(8, 11);
                                }
                                else
                                {
                                    gFighting = (FIGHTING)Random.Range(11, 13);
                                }
                            
                            
                            }

                        }
                    }
                    PlayFight();
                 
                    break;
                }
            case GangsterStateS.Reload:
                {
                    // Picks the reload animation that matches the posture of the current fight
                    // variant. A gFighting value with no case here, such as None or a RUN value,
                    // leaves gReload at None, so PlayReload plays nothing.
                    switch (gFighting)
                    {
                        case  FIGHTING.Walk_ShootFront_AK47:
                        case  FIGHTING.Run_ShootFront_AK47:
                         case  FIGHTING.Walk_ShootUp_Ak47:
                         case   FIGHTING.Run_ShootUp_AK47:
                            {
                                gReload = RELOAD.Run_Reload_AK47;
                                break;
                            }
                        case  FIGHTING.Walk_ShootFront_ShotGun:
                        case  FIGHTING.Run_ShootFront_ShotGun: 
                        case  FIGHTING.Walk_ShootUp_ShotGun:
                        case  FIGHTING.Run_ShootUp_ShotGun: 
                            {
                                gReload = RELOAD.Run_Reload_ShotGun;
                                break;
                            }
                        case  FIGHTING.Stand_ShootFront_AK47:
                        case FIGHTING.Stand_ShootUp_AK47: 
                            {
                                gReload = RELOAD.Stand_Reload_AK47;
                                break;
                            }
                        case FIGHTING.Stand_ShootFront_ShotGun:
                        case FIGHTING.Stand_StootUp_ShotGun:
                            {
                                gReload = RELOAD.Stand_Reload_ShotGun;
                                break;
                            }
                        case FIGHTING.Crouch_ShootFront_AK47:
                        case  FIGHTING.Crouch_ShootUp_Ak47: 
                            {
                                gReload = RELOAD.Crouch_Reload_AK47;
                                break;
                            }
                        case FIGHTING.Crouch_ShootFront_ShotGun:
                        case FIGHTING.Crouch_ShootUp_ShotGun: 
                            {
                                gReload = RELOAD.Crouch_Reload_ShotGun;
                                break;
                            }

                    }
                    PlayReload();
                    break;
                }
            case GangsterStateS.Die:
                {
                    // The death variant is rolled only once. This makes the death animation and
                    // the PlayerdDie message happen a single time, although DoPlay keeps running
                    // in this state.
                    if (gDie == DIE.None)
                    {
                        gDie = (DIE)Random.Range(1, 7);
                        PlayDie2();
                    }
                    break;
                } 
            case GangsterStateS.FindingPlayer:
                {
                    if (gFindingPlayer == FINDINGPLAYER.None)
                    {
                        if (gunType ==GunType.AK47)
                        {
                            gFindingPlayer = (FINDINGPLAYER)Random.Range(1, 3);
                        }
                        else
                        {
                            gFindingPlayer = (FINDINGPLAYER)Random.Range(3, 5);
                        }
                    }

                    PlayFindPlayer();
                    break;
                }

        }

  

  
    }


    /// <summary>
    /// Walking and running idles head for moveTarget. On arrival, within 1 unit measured flat, the
    /// gangster switches to a standing variant for 2 to 5.1 seconds. Standing variants hold still
    /// until TIMELONG runs out, then reset to None so DoPlay rolls a new idle.
    /// </summary>
    void DoNavMeshAgentIdle()
    {

        switch (gIdle)
        {
            case IDLE.Walk_Free:
            case IDLE.RUN_ShotGun:
            case IDLE.Walk_Free2:
                {
                    man.SetDestination(moveTarget.transform.position);

                    if (gIdle == IDLE.RUN_ShotGun)
                    {
                        man.speed = 3.5f;
                    }
                    else
                        man.speed = 1.8f;

                    if (Distance2Pos(transform.position,man.destination)<1.0f)
                    {
                        // The shotgun arrival picks value 2 or 3. Setting starTime here skips the
                        // default branch's own start, so the shorter 2 to 5.1 second stand is
                        // used.
                        gIdle = (IDLE)Random.Range(2, 4);
                        moveTarget = null;
                        starTime = Time.time;
                        TIMELONG = Random.Range(2.0f, 5.1f);
                    }
                    break;
                }
            case IDLE.Walk_Free_AK47:
            case IDLE.RUN_AK47:
                {
                    man.SetDestination(moveTarget.transform.position);

                    if (gIdle == IDLE.RUN_AK47)
                    {
                        man.speed = 3.5f;
                    }
                    else
                    {
                        man.speed = 1.8f;
                    }

                    if (Distance2Pos(transform.position, man.destination) < 1.0f)
                    {
                        gIdle = IDLE.Idle_Stand12;

                        moveTarget = null;
                        starTime = Time.time;
                        TIMELONG = Random.Range(2.0f,5.1f);
                    }
                    break;
                }
            default:
            {
              man.Stop();
               
               
                // A starTime of 0 means no timer is running. The first standing frame starts one
                // lasting 5.5 to 10.5 seconds.
                if (starTime == 0)
                {
                    starTime = Time.time;
                    TIMELONG = Random.Range(5.5f, 10.5f);
                
                }

                if (Time.time - starTime >= TIMELONG)
                {
                    // Both values are reset so the next idle variant starts with a fresh timer.
                    gIdle = IDLE.None;
                    starTime = 0;
                }

                    break;
            }
        }
    }

    /// <summary>
    /// Walks to a hide point, then turns toward the player. TowardPlayer2 returns true while the
    /// yaw is still changing; once the turn has settled, the gangster switches to ReadyFight.
    /// </summary>
    void DoHide()
    {
        if (!hideTarget)
        {
            // hideTarget is only assigned here, when it is empty, so a gangster keeps its first
            // hide point.
            hideTarget = hidePoints[Random.Range(0, hidePoints.Length)].transform;
        }

         man.SetDestination(hideTarget.transform.position);
         if (Distance2Pos(transform.position, man.destination) < 1.0f)
         {
             if (TowardPlayer2())
             {
                
                
             }
             else 
             { 
                 gState = GangsterStateS.ReadyFight;
             }
         }
    }

    /// <summary>
    /// The first call only starts the shot timer. When the interval has passed and the player is
    /// not hiding, the gangster fires one shot: it plays the muzzle effect, rolls for a hit, uses a
    /// round and restarts the timer.
    /// </summary>
    void ShootGun()
    {
        if (beginShootTime == 0)
        {
            beginShootTime = Time.time;
        }

        if (Time.time - beginShootTime >= shootTimeInterval)
        {
            // Returning here leaves beginShootTime unchanged, so a shot follows as soon as the
            // player stops hiding.
            if (Player.bHide)
            {
                return;
            }
            // Its return value is not used here. Its effect is the possible switch to
            // FindingPlayer when something blocks the line, which takes hold on later frames.
            FindPlayer();
            fireEffect.transform.position = shootPos.position;
            fireEffect.transform.rotation = shootPos.rotation;
            fireEffectParticleSystem.Play();

            if (!playerObj)
            {
                playerObj = GameObject.Find("_Player");
            }

            // The damage sent is attackforce. DontRequireReceiver avoids an error if the player
            // object has no ApplyDamage handler.
            if (Random.value <= hitPlayRandom && playerObj)
            {
                playerObj.SendMessage("ApplyDamage", attackforce,SendMessageOptions.DontRequireReceiver);
            }

            bulletsPerClip--;
           
            
            // The interval is measured from this shot, not from when the interval first passed.
            beginShootTime = Time.time;

            if (gunType == GunType.AK47)
            {
                // These sound messages use the default option, which requires a receiver on this
                // gangster's object.
                SendMessage("AK47ShootSound");
            }
            else
            {
                SendMessage("GunShootSound");
            }
            
        }



        // beginShootTime is reset so the first ShootGun call after reloading restarts the wait
        // instead of firing at once.
        if (bulletsPerClip <= 0)
        {
            gState = GangsterStateS.Reload;
            beginShootTime =0;
            if (gunType == GunType.AK47)
            {
                SendMessage("AK47ClipSound");
            }
            else
            {
                SendMessage("GunClipSound");
            }

        }
    }

    /// <summary>
    /// Refills the clip for the current gun and resumes fighting, unless the gangster has already
    /// died.
    /// </summary>
    void ReloadComplete()
    {
        if (gState != GangsterStateS.Die)
        {
            if (gunType == GunType.AK47)
            {
                bulletsPerClip = 20;
            }
            else
            {
                bulletsPerClip = 12;
            }

            gState = GangsterStateS.Fighting;

        }
    }

    /// <summary>
    /// ReadyFight only holds position. The way out is DoAI granting a fighting slot, or
    /// ApplyDamage.
    /// </summary>
    void DoNavMeshAgentReadyFight()
    {
  

         man.Stop();
    }
    /// <summary>
    /// Moving fight variants head to moveTarget, with speed 1.8 for the Walk variant and 3.5
    /// otherwise. On arrival they switch to a standing variant for 5.1 to 10.1 seconds. Standing
    /// variants stop until TIMELONG runs out, then reset to None so DoPlay rolls again, with a
    /// moveFight chance of moving once more. Every case rerolls the shot interval.
    /// </summary>
    void DoNavMeshAgentFighting()
    {

 

        switch (gFighting)
        {
            case FIGHTING.Walk_ShootFront_AK47:
            case FIGHTING.Run_ShootFront_AK47:
            case FIGHTING.RUN_AK47:
            {
               
                man.SetDestination(moveTarget.transform.position);
                if (gFighting == FIGHTING.Walk_ShootFront_AK47)
                {
                    man.speed = 1.8f;
                }
                else
                {
                    man.speed = 3.5f;
                }
                if (Distance2Pos(transform.position, man.destination) < 1.0f)
                {
                   
                    // Values 6 and 7 match the stationary AK47 range that DoPlay uses when the map
                    // is not viewed from above.
                    gFighting = (FIGHTING)Random.Range(6, 8);

                    moveTarget = null;
                    starTime = Time.time;
                    TIMELONG = Random.Range(5.1f, 10.1f);
                }

                setGunProperty();
                break;
            }

            case FIGHTING.Walk_ShootFront_ShotGun:
            case FIGHTING.Run_ShootFront_ShotGun: 
            case FIGHTING.RUN_ShotGun:
                {
                     man.SetDestination(moveTarget.transform.position);
                     if (gFighting == FIGHTING.Walk_ShootFront_ShotGun)
                     {
                         man.speed = 1.8f;
                     }
                     else
                     {
                         man.speed = 3.5f;
                     }
                     if (Distance2Pos(transform.position, man.destination) < 1.0f)
                     {
                         
                         gFighting = (FIGHTING)Random.Range(11, 13);

                         moveTarget = null;

                         starTime = Time.time;
                         TIMELONG = Random.Range(5.1f, 10.1f);
                     }

                     setGunProperty();
                     break;
                }

            case FIGHTING.Walk_ShootUp_Ak47:
            case FIGHTING.Run_ShootUp_AK47:
            case FIGHTING.RUN_AK472:
                {
                    
                     man.SetDestination(moveTarget.transform.position);
                     if (gFighting == FIGHTING.Walk_ShootUp_Ak47)
                     {
                         man.speed = 1.8f;
                     }
                     else
                     {
                         man.speed = 3.5f;
                     }
                     if (Distance2Pos(transform.position, man.destination) < 1.0f)
                     {
                        
                        
                         gFighting = (FIGHTING)Random.Range(16, 18); 

                         moveTarget = null;
                         starTime = Time.time;
                         TIMELONG = Random.Range(5.1f, 10.1f);
                     }

                     setGunProperty();
                     break;
                }
            case FIGHTING.Walk_ShootUp_ShotGun:
            case FIGHTING.Run_ShootUp_ShotGun: 
            case FIGHTING.RUN_ShotGun2:
                {
                    
                     man.SetDestination(moveTarget.transform.position);
                     if (gFighting == FIGHTING.Walk_ShootUp_ShotGun)
                     {
                         man.speed = 1.8f;
                     }
                     else
                     {
                         man.speed = 3.5f;
                     }
                     if (Distance2Pos(transform.position, man.destination) < 1.0f)
                     {
                         
                         gFighting = (FIGHTING)Random.Range(21, 23); 

                         moveTarget = null;
                         starTime = Time.time;
                         TIMELONG = Random.Range(5.1f, 10.1f);
                     }
                     setGunProperty();
                     break;
                }

            case FIGHTING.Stand_ShootFront_AK47:
            case FIGHTING.Crouch_ShootFront_AK47:
            case FIGHTING.Stand_ShootFront_ShotGun:
            case FIGHTING.Crouch_ShootFront_ShotGun:
            case FIGHTING.Stand_ShootUp_AK47:
            case  FIGHTING.Crouch_ShootUp_Ak47: 
            case FIGHTING.Stand_StootUp_ShotGun: 
            case FIGHTING.Crouch_ShootUp_ShotGun:

            
                {
                    man. Stop();

                    // If starTime is still 0, no move set a timer, so this frame starts one.
                    if (starTime == 0)
                    {
                        starTime = Time.time;
                        TIMELONG = Random.Range(5.5f, 10.5f);

                    }

                    if (Time.time - starTime >= TIMELONG)
                    {
                        gFighting = FIGHTING.None;


                        starTime = 0;
                    }

                    setGunProperty();
                    break;
                }

        }
        // RUN variants neither turn nor shoot. All other variants turn toward the player first.
        if (gFighting != FIGHTING.RUN_ShotGun2 && gFighting != FIGHTING.RUN_AK472 &&
            gFighting != FIGHTING.RUN_ShotGun && gFighting != FIGHTING.RUN_AK47  )
        {  
             // TowardPlayer returns false when the gangster is facing the player, and once every
             // 0.8 seconds while it is still turning. Only those frames reach ShootGun.
             if (!TowardPlayer())
             {
                 ShootGun();
             }
        }
    }
    /// <summary>
    /// Searches for the player along random points. Every 3 to 5 seconds it drops moveTarget, and
    /// DoNavMeshAgent picks a new point on the next frame. Once FindPlayer succeeds, the gangster
    /// returns to Fighting with a standing variant.
    /// </summary>
    void DoNavMeshAgentFindingPlayer()
    {
        if (!playerObj)
        {
            playerObj = GameObject.Find("_Player");
        }

        if (starTime ==0)
        {
            starTime = Time.time;
            TIMELONG = Random.Range(3.0f,5.0f);
        }

        if (Time.time -starTime >= TIMELONG)
        {
            moveTarget = null;
            starTime = 0;
        }
        switch (gFindingPlayer)
        {
            case FINDINGPLAYER.Hide_Stand_Walk_AK47:
            case FINDINGPLAYER.RUN_AK47: 
                {
                    if (moveTarget)
                    {
                        man.SetDestination(moveTarget.transform.position);
                    }
  
                    // The speed depends on gFighting, which is left over from the fight before the
                    // search. This runs after PlayFindPlayer in the same Update, so this value is
                    // the one in effect.
                    if (gFighting == FIGHTING.Walk_ShootFront_AK47)
                    {
                        man.speed = 1.8f;
                    }
                    else
                    {
                        man.speed = 3.5f;
                    }

                    // FindPlayer also returns true whenever the player is hiding, which ends the
                    // search at once.
                    if (FindPlayer())
                    {
                        gState = GangsterStateS.Fighting;

                        gFighting = (FIGHTING)Random.Range(6, 8);
                        moveTarget = null;
                        starTime = Time.time;
                        TIMELONG = Random.Range(5.1f, 10.1f);
                    }

                    setGunProperty();
                    break;
                }
            case FINDINGPLAYER.Hide_Stand_Walk_ShotGun:
            case FINDINGPLAYER.RUN_ShotGun:
                {
                    if (moveTarget)
                    {
                        man.SetDestination(moveTarget.transform.position);
                    }

                    if (gFighting == FIGHTING.Walk_ShootFront_ShotGun)
                    {
                        man.speed = 1.8f;
                    }
                    else
                    {
                        man.speed = 3.5f;
                    }

                    if (FindPlayer())
                    {
                        gState = GangsterStateS.Fighting;

                        gFighting = (FIGHTING)Random.Range(11, 13);
                        moveTarget = null;
                        starTime = Time.time;
                        TIMELONG = Random.Range(5.1f, 10.1f);
                    }

                    setGunProperty();
                    break;
                }
        }
    }
    /// <summary>
    /// Before dispatching on gState, it makes sure a destination exists. It picks a patrol point or
    /// a hide point with equal chance. States without a case (None, Reload, Die) leave the agent as
    /// it is.
    /// </summary>
    void DoNavMeshAgent()
    {
        if (!moveTarget)
        {
            GameObject point  = null;
            if (Random.value > 0.5f)
            {
                point = gangsterPoints[Random.Range(0, gangsterPoints.Length)];
            }
            else
            {
                point = hidePoints[Random.Range(0, hidePoints.Length)];
            }

            if (point)
            {
                moveTarget = point.transform;
            }
        }

        switch (gState)
        {
            case GangsterStateS.Idle:
                {
                    DoNavMeshAgentIdle();
                    break;
                }
            case GangsterStateS.Fighting:
                {
                    DoNavMeshAgentFighting();
                    break;
                }
            case GangsterStateS.ReadyFight:
                {
                    DoNavMeshAgentReadyFight();
                    break;
                }
            case GangsterStateS.Hide:
                {
                    DoHide();
                    break;
                }
            case GangsterStateS.FindingPlayer:
                {
                    DoNavMeshAgentFindingPlayer();
                    break;
                }
        }


    }


    /// <summary>
    /// Acts only during crossfire. While fewer than fightingGCount gangsters hold a fighting slot,
    /// a gangster at None or ReadyFight takes one and fights. Otherwise a gangster at None goes to
    /// Hide, and on arrival it waits in ReadyFight until a slot frees. Idle gangsters are left
    /// alone here.
    /// </summary>
    void DoAI()
    {

        if (GameSniper.crossFireState == CrossFireState.CrossFire)
        {
            // For example, with fightingGCount at 1, the first gangster to run this in crossfire
            // takes the slot and later ones hide. ApplyDamage's own switch to Fighting goes around
            // this quota.
            if (hasFightingGCount <fightingGCount )
            { 
                if (gState ==  GangsterStateS.None || gState == GangsterStateS.ReadyFight)
                {
                    gState = GangsterStateS.Fighting;
                    hasFightingGCount++; 
                    return;
                }
            }

            if (gState == GangsterStateS.None)
            {
                gState = GangsterStateS.Hide;
            }

          
           
        }
   
    }


    /// <summary>
    /// Time of the last DoPlay call, used by the 0.2 second throttle in Update.
    /// </summary>
    float DoPlayTime = 0.0f;
    float DoNavTime = -0.1f;
    /// <summary>
    /// Ignores hits after death. The first hit on any gangster sets the shared crossfire flag,
    /// which changes DoAI and Update for all of them. A gangster not yet fighting has a 50 percent
    /// chance to start, and then the damage is applied.
    /// </summary>
    public  void ApplyDamage(bool bHitHead)
    {
        if (gState != GangsterStateS.Die)
        {
            if (GameSniper .crossFireState ==CrossFireState .None )
            {
                GameSniper.crossFireState = CrossFireState.CrossFire;
                
            }

            if (gState != GangsterStateS.Fighting)
            { 
                if (Random.value >0.5f )
                {
                    gState = GangsterStateS.Fighting;
                }
            }
            Killed(bHitHead);
        }
    }


    public GameObject headObj; 
    /// <summary>
    /// A headshot kills at once. Otherwise health drops by the weapon's power times defense; for
    /// example, power 40 and defense 0.5 remove 20 per hit, so five body hits kill. Killed does no
    /// dead check of its own, since ApplyDamage does that.
    /// </summary>
    public void Killed(bool bHitHead)
    {

        if (bHitHead)
        {
            gBlood = 0;
        }
        else
        {
            gBlood -= GameData.gunsAttackPower[GameData.curSelectedGun] * defense;
        }

        
        if (gBlood > 0)
        {
            // A surviving gangster reports its remaining health, for example 0.6 at 60, and stops
            // here.
            Messenger<float>.Broadcast("showEnemyBlood", 0.01f * gBlood);
                       
            Messenger.Broadcast("PlayHit");
            
            return;
        }
        headObj.SetActiveRecursively(false);
        gBlood = 0;

        if (bHitHead)
        {
            // The headshot bonus truncates to an int: 200 becomes 260, 80 becomes 104. The final
            // number in the message is 1 for a headshot and 2 for a body kill.
            rewardCoins = (int)(rewardCoins * 1.3f);
            Messenger<string, int>.Broadcast("showKillEnemyMsg", (string.Empty + rewardCoins), 1);
            
            Messenger.Broadcast("PlayNiceSound");

        }
        else
        {
            Messenger<string, int>.Broadcast("showKillEnemyMsg", (string.Empty + rewardCoins), 2);
            
        }

        
        Messenger<float>.Broadcast("showEnemyBlood", 0);
        Messenger.Broadcast("MoneyTakeSound");
        GameData.saveCoinCount(GameData.coinCount + rewardCoins);

        // The retag happens before the "Gangsters" count below, so this gangster does not count
        // itself as still alive.
        gameObject.tag = "GangstersDeath";

        man.Stop();


        if (GameData.curMode == GameMode.DefaultMode)
        {
            GameData.gCountKilled_DefaultMode++;
        }
        else
        {
            GameData.gCountKilled_CustomMode++;

        }
 
       
       
      

        // This reads the state held at death, so it must come before gState is set to Die. That
        // way a gangster frees the fighting slot it held, including while reloading.
        if (gState == GangsterStateS.Fighting || gState == GangsterStateS.Reload)
        {
            hasFightingGCount--;

        }
        else if (gState == GangsterStateS.ReadyFight)
        {
            hasReadyFightGCount--;
        }

        gState = GangsterStateS.Die;



        // Once the last gangster is down, either the kill target is met and the next level or
        // custom round is asked for after 2 seconds, or another wave is asked for at once.
        if (GameObject.FindGameObjectsWithTag("Gangsters").Length == 0)
        {
            if (GameData.curMode == GameMode.DefaultMode)
            {
                if (GameData.gCountKilled_DefaultMode >= GameData.gCountOneLevel_DefaultMode)
                {
                    Invoke("MakeNextLevel", 2);
                }
                else
                {
                    Messenger.Broadcast("makeGangstersWaveDefaultMode");
                }
            }
            else
            {
                if (GameData.gCountKilled_CustomMode >= GameData.gCount_CustomMode)
                {
                    Invoke("makeNextCustom", 2);
                }
                else
                {
                    Messenger.Broadcast("makeGangstersWaveCustomMode");
                }
            }
        }
      
   

    }

    void MakeNextLevel()
    {
        Messenger.Broadcast("makeGangstersLevel");
        Messenger.Broadcast("PlayNextLevelSound"); 
    }
    
    void makeNextCustom()
    {
        Messenger.Broadcast("makeGangstersCustom");
        Messenger.Broadcast("PlayNextLevelSound");
    }

    /// <summary>
    /// The counters are static and outlive each gangster, so they must be zeroed between rounds or
    /// the fighting quota stays taken.
    /// </summary>
    public static void ResetGangster()
    {
        hasFightingGCount = 0;
        hasReadyFightGCount = 0;
    }

    /// <summary>
    /// Counts a custom-mode kill with no reward or state change. Once the kill target is reached,
    /// it returns without asking for anything. Otherwise it asks for a new wave when no objects
    /// tagged "Gangsters" remain.
    /// </summary>
    public void Killed_CustomMode()
    {
        GameData.gCountKilled_CustomMode++;
      
        if (GameData.gCountKilled_CustomMode >= GameData.gCount_CustomMode)
        {
            return;
        }

        if (GameObject.FindGameObjectsWithTag("Gangsters").Length == 0)
        {
                Messenger.Broadcast("makeGangstersWaveCustomMode");
 
        }
    }

   

    /// <summary>
    /// Sends the clip name for the idle variant. Running variants also set speed 3.5. Idle_Stand1
    /// and Idle_Stand12 share one clip, and None plays nothing.
    /// </summary>
    void PlayIdle()
    {
        switch (gIdle)
        {
            case IDLE.Walk_Free:
            case IDLE.Walk_Free2:
                {
                    SendMessage("playAnimByName", "walk_free", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case IDLE.Idle_Stand1:
            case IDLE.Idle_Stand12:
                {
                    SendMessage("playAnimByName", "idle_stand_free1", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case IDLE.Idle_Stand2_ShotGun:
                {
                    SendMessage("playAnimByName", "idle_stand_free2", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case IDLE.Walk_Free_AK47:
                {
                    SendMessage("playAnimByName", "walk_free_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case IDLE.RUN_AK47:
                {
                    man.speed = 3.5f;
                    SendMessage("playAnimByName", "run_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case IDLE.RUN_ShotGun:
                {
                    man.speed = 3.5f;
                    SendMessage("playAnimByName", "run_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
        }
    }

    /// <summary>
    /// Sends the clip name for the ready-to-fight variant. It does not touch speed, since
    /// DoNavMeshAgentReadyFight keeps the agent stopped.
    /// </summary>
    void PlayReadyFight()
    {
        switch (gReadyFight)
        {
            case READYFIGHT.Idle_Crouch_AK47:
                {
                    SendMessage("playAnimByName", "idle_crouch_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case READYFIGHT.Idle_Stand_AK47:
                {
                    SendMessage("playAnimByName", "idle_stand_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case READYFIGHT.Hide_Stand_Idle_AK47:
                {
                    SendMessage("playAnimByName", "hide_stand_idle_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case READYFIGHT.Idle_Crouch_ShotGun:
                {
                    SendMessage("playAnimByName", "idle_crouch_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case READYFIGHT.Idle_Stand_ShotGun:
                {
                    SendMessage("playAnimByName", "idle_stand_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case READYFIGHT.Hide_Stand_Idle_ShotGun:
                {
                    SendMessage("playAnimByName", "hide_stand_idle_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
        }
    }
    /// <summary>
    /// Sets the hide walk or run speed and sends the matching clip. DoHide supplies the
    /// destination.
    /// </summary>
    void PlayHide()
    {
        switch (gHide)
        {
            case HIDE.Hide_Stand_Walk_ShotGun:
                {
                    man.speed = 1.8f;
                    SendMessage("playAnimByName", "hide_stand_walk_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case HIDE.Hide_Stand_Walk_AK47:
                {
                    man.speed = 1.8f;
                    SendMessage("playAnimByName", "hide_stand_walk_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case HIDE.RUN_AK47:
                {
                    man.speed = 3.5f;
                    SendMessage("playAnimByName", "run_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case HIDE.RUN_ShotGun:
                {
                    man.speed = 3.5f;
                    SendMessage("playAnimByName", "run_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
        }
    }

    /// <summary>
    /// Same mapping as PlayHide for the search variants. DoNavMeshAgentFindingPlayer then sets the
    /// speed again in the same frame.
    /// </summary>
    void PlayFindPlayer()
    {
        switch (gFindingPlayer)
        {
            case FINDINGPLAYER.Hide_Stand_Walk_ShotGun:
                {
                    man.speed = 1.8f;

                    SendMessage("playAnimByName", "hide_stand_walk_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FINDINGPLAYER.Hide_Stand_Walk_AK47:
                {
                    man.speed = 1.8f;
                    SendMessage("playAnimByName", "hide_stand_walk_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FINDINGPLAYER.RUN_AK47:
                {
                    man.speed = 3.5f;
                    SendMessage("playAnimByName", "run_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FINDINGPLAYER.RUN_ShotGun:
                {
                    man.speed = 3.5f;
                    SendMessage("playAnimByName", "run_ShotGun", SendMessageOptions.DontRequireReceiver);
                  break;
                }
        }
    }

    /// <summary>
    /// Sends one clip per fight variant. The two RUN values for each gun share that gun's run clip.
    /// </summary>
    void PlayFight()
    {
        switch (gFighting)
        {
            case FIGHTING.Walk_ShootFront_AK47:
                {
                     SendMessage("playAnimByName", "walk_shootfront_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Run_ShootFront_AK47:
                {
                   SendMessage("playAnimByName", "run_shootfront_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Stand_ShootFront_AK47:
                { 
                     SendMessage("playAnimByName", "stand_shootfront_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Crouch_ShootFront_AK47:
                {
                     SendMessage("playAnimByName", "crouch_shootfront_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Walk_ShootFront_ShotGun:
                {
                     SendMessage("playAnimByName", "walk_shootfront_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Run_ShootFront_ShotGun:
                {
                     SendMessage("playAnimByName", "run_shootfront_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Stand_ShootFront_ShotGun:
                {
                     SendMessage("playAnimByName", "stand_shootfront_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Crouch_ShootFront_ShotGun:
                {
                     SendMessage("playAnimByName", "crouch_shootfront_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Walk_ShootUp_Ak47:
                {
                     SendMessage("playAnimByName", "walk_shootup_Ak47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Run_ShootUp_AK47:
                {
                     SendMessage("playAnimByName", "run_shootup_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Stand_ShootUp_AK47:
                {
                     SendMessage("playAnimByName", "stand_shootup_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Crouch_ShootUp_Ak47:
                {
                     SendMessage("playAnimByName", "crouch_shootup_Ak47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Walk_ShootUp_ShotGun:
                {
                     SendMessage("playAnimByName", "walk_shootup_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Run_ShootUp_ShotGun:
                {
                     SendMessage("playAnimByName", "run_shootup_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Stand_StootUp_ShotGun:
                {
                     SendMessage("playAnimByName", "stand_stootup_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.Crouch_ShootUp_ShotGun:
                {
                     SendMessage("playAnimByName", "crouch_shootup_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }

            case FIGHTING.RUN_AK47:
            case FIGHTING.RUN_AK472:
                {
                     SendMessage("playAnimByName", "run_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case FIGHTING.RUN_ShotGun:
           case FIGHTING.RUN_ShotGun2:
                {
                     SendMessage("playAnimByName", "run_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
        }

  
    }

    void PlayReload()
    {
        switch (gReload)
        {
            case RELOAD.Run_Reload_AK47:
                {
                     SendMessage("playAnimByName", "run_reload_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case RELOAD.Stand_Reload_AK47:
                {

                     SendMessage("playAnimByName", "stand_reload_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case RELOAD.Crouch_Reload_AK47:
                {

                     SendMessage("playAnimByName", "crouch_reload_AK47", SendMessageOptions.DontRequireReceiver);
                    break;
                }

            case RELOAD.Run_Reload_ShotGun:
                {

                     SendMessage("playAnimByName", "run_reload_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case RELOAD.Stand_Reload_ShotGun:
                {

                     SendMessage("playAnimByName", "stand_reload_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case RELOAD.Crouch_Reload_ShotGun:
                {

                     SendMessage("playAnimByName", "crouch_reload_ShotGun", SendMessageOptions.DontRequireReceiver);
                    break;
                }
        }

        // Clearing gReload makes the next DoPlay in Reload work out the variant again from
        // gFighting.
        gReload = RELOAD.None;
    }
  
    void PlayDie2()
    {
        switch (gDie)
        {
            case DIE.Die_Crouch_AK47:
                {
                    SendMessage("playAnimByName", "die_crouch_AK47", SendMessageOptions.DontRequireReceiver);
                        break;
                }
            case DIE.Die_Crouch_ShotGun:
                {
                   
                    SendMessage("playAnimByName", "die_crouch_ShotGun", SendMessageOptions.DontRequireReceiver);
               
                        break;
                }
            case DIE.Die_FrontDown:
                {
                    SendMessage("playAnimByName", "die_frontdown", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case DIE.Die_BackDown:
                {
                    SendMessage("playAnimByName", "die_backdown", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case DIE.Die_LeftDown:
                {
                    SendMessage("playAnimByName", "die_leftdown", SendMessageOptions.DontRequireReceiver);
                    break;
                }
            case DIE.Die_RightDown:
                {
                    SendMessage("playAnimByName", "die_rightdown", SendMessageOptions.DontRequireReceiver);

                    break;
                }
        }
        // Sent once, together with the death clip. It uses the default option, so a receiver is
        // required.
        SendMessage("PlayerdDie");
    }
    /// <summary>
    /// Aim point found by the name "towardto". It is static and looked up lazily, so all gangsters
    /// share it, and TowardPlayer, TowardPlayer2 and FindPlayer all use it.
    /// </summary>
    static Transform towardPlayer;

    /// <summary>
    /// Turns a fraction of the way toward the aim point each frame. At 60 fps, Time.deltaTime * 5
    /// is about 0.083. It returns true while the yaw changed by more than 0.1 degree this frame, so
    /// false means the turn has settled.
    /// </summary>
    bool TowardPlayer2()
    {
        if (!towardPlayer)
        {
            towardPlayer = GameObject.Find("towardto").transform;
        }
       
        Quaternion lookRotation = Quaternion.LookRotation(towardPlayer.position - transform.position, Vector3.up);
        Vector3 euler = transform.rotation.eulerAngles;

        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation,
            Time.deltaTime * 5);
        euler -= transform.rotation.eulerAngles;

        if (Mathf.Abs(euler.y) > 0.1f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Turns like TowardPlayer2. While still turning, it returns false at most once every 0.8
    /// seconds, which lets DoNavMeshAgentFighting shoot during long turns, and true on the frames
    /// between. Once facing, it returns false every frame.
    /// </summary>
    bool TowardPlayer()
    {
        if (!towardPlayer)
        {
            towardPlayer = GameObject.Find("towardto").transform;
        }
        Quaternion lookRotation = Quaternion.LookRotation(towardPlayer.position - transform.position, Vector3.up);
       Vector3 euler = transform.rotation.eulerAngles;
     
      transform.rotation =  Quaternion.Slerp(transform.rotation, lookRotation,
          Time.deltaTime * 5);
        euler -= transform.rotation.eulerAngles;

        if (Mathf.Abs(euler.y)>0.1f)
        {
            if (Time.time - intervalShootingTime >0.8f)
            {
                intervalShootingTime = Time.time;
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Flat distance that ignores height. The vectors are value-type copies, so the caller's
    /// positions keep their y. For example, (0,5,0) and (3,0,4) are 5 apart.
    /// </summary>
    float Distance2Pos(Vector3 pos1, Vector3 pos2)
    {
        pos1.y = pos2.y = 0;
        return Vector3.Distance(pos1, pos2);
    }
    /// <summary>
    /// Returns true when the player is hiding, or when a line from the muzzle to the aim point
    /// first hits "_Player". Any other collider in the way switches the gangster to FindingPlayer
    /// and returns false. A line that hits nothing returns false and leaves the state unchanged.
    /// </summary>
    bool FindPlayer()
    {
        if (Player.bHide)
        {
            return true;
        }

        if (!towardPlayer)
        {
            towardPlayer = GameObject.Find("towardto").transform;
        }

        RaycastHit hit;
        if (Physics.Linecast(shootPos.position, towardPlayer.position, out hit))
        {
            if (hit.collider.gameObject.name != "_Player")
            {
                gState = GangsterStateS.FindingPlayer;
                return false;
            }
            else
            {
                return true;
            }
        }

        return false;
    }



    /// <summary>
    /// The start of the current timed phase; 0 means no phase is running.
    /// </summary>
    float starTime = 0;
    /// <summary>
    /// Time of the last shot window that TowardPlayer allowed while turning.
    /// </summary>
    float intervalShootingTime = 0;
  /// <summary>
  /// Time of the last shot; 0 means the next ShootGun call starts the wait.
  /// </summary>
  float beginShootTime = 0;
  /// <summary>
  /// Static counters that all gangsters share. Killed decrements them and ResetGangster zeroes
  /// them.
  /// </summary>
  static int hasFightingGCount = 0;
  static int hasReadyFightGCount = 0;
}
