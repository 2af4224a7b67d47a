/*
 * Plays the gun's draw, reload, shot and grenade animations on broadcasts from Player and tells it
 * when each ends. Methods that clear bShoot mark an animation as pending; once nothing plays,
 * Update sets it back and sends setShoot(true) upward, which re-enables firing. Gun index 7 runs
 * pull-pin, throw and deploy on timers.
 */
using UnityEngine;

public class SniperAnim : MonoBehaviour {
	
	private bool bShoot=true;
	public GameObject gun;
	
	private void Awake()
	{
		animation.Stop();
	}
	
	private void Start()
	{
		if(GameData.curSelectedGun == 3)
		{
			gun.renderer.material.mainTexture = (Texture)Resources.Load("awp3");
		}
	}
	
	private void Update()
	{
		if(!bShoot && !animation.isPlaying)
		{
			bShoot = true;
			gameObject.SendMessageUpwards("setShoot",true);
		}
	}
	
	public void idle()
	{
		animation.CrossFade("idle");
	}
	
	public void reload()
	{
		if(GameData.curSelectedGun == 7)
		{
			bShoot=false;
			return ;
		}
		bShoot=false;
		animation.Play("reload");
	}
	
	public void draw()
	{
		if(GameData.curSelectedGun == 7)
		{
			DeployBomb();
			return ;
		}
		
		bShoot=false;
		animation.Play("draw");
	}
	
	public void shoot1()
	{
		if(GameData.curSelectedGun == 7)
		{
			PullinBomb();
			return ;
		}

		// Gun 6 leaves bShoot set, so a shot with it sends no setShoot callback.
		if(GameData.curSelectedGun != 6)
		{
			bShoot=false;
		}
		
		animation.Stop();
		animation["shoot1"].speed = 1f;
		animation.CrossFade("shoot1");
	}
	
	public void shootFast()
	{
		animation["shootfast"].speed = 1f;
		animation.Play("shootfast");
	}
	
    public void shootEmpty()
	{
		animation.Stop();
        animation.Play("shoot_empty");
	}
	
	private void PullinBomb()
	{
		animation["pullpin"].speed = 1.5f;
		animation.CrossFade("pullpin");
        // throwBomb follows 1.2 s later and DeployBomb 0.5 s after that; the deploy animation's
        // end triggers setShoot.
        Invoke("throwBomb", 1.2f);
	}
	
	private void throwBomb()
	{
        Messenger.Broadcast("PlayGrenadeWarn");
		animation["throw"].speed = 1.5f;
		animation.CrossFade("throw");
        Invoke("DeployBomb", 0.5f);
	}
	
	private void DeployBomb()
	{
		bShoot=false;
		animation.CrossFade("deploy");
	}
	
}
