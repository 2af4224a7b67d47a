/*
 * Plays the player's own gun sounds, choosing the weapon set from GameData.curSelectedGun. Start
 * looks up the GameSoundController on the GameSniper object. It then builds one AudioSource per
 * clip for the AWP, Scout, Sg550 and G3sg sets, plus a gun pickup sound. ShootSound and ClipSound
 * dispatch to private per-weapon methods, which play a clip and schedule follow-up sounds by name
 * through Invoke, turning a shot or reload into a timed sequence. Each per-weapon step checks
 * GameData.isSound, so muting mid-sequence drops the remaining steps.
 */
using UnityEngine;

//使用枪声音
public class GunSoundController : MonoBehaviour {		
		/// <summary>
		/// Kept as a field because the G3sg methods swap clips from it long after Start.
		/// </summary>
		private GameSoundController gameSoundController;
		private AudioSource AWPShootAudio;
		private AudioSource AWPclipinAudio;
		private AudioSource AWPclipoutAudio;
		private AudioSource AWPboltAudio;
		
		private AudioSource ScoutShootAudio;
		private AudioSource ScoutclipinAudio;
		private AudioSource ScoutclipoutAudio;
		private AudioSource ScoutboltAudio;
		
		private AudioSource Sg550ShootAudio;
		private AudioSource Sg550clipinAudio;
		private AudioSource Sg550clipoutAudio;
		private AudioSource Sg550boltAudio;
		
		private AudioSource G3sgShootAudio;
		private AudioSource G3sgclipinAudio;
		private AudioSource G3sgclipoutAudio;
		
		private AudioSource pickUpGunAudio;

		void Start () {
			//获取GameSoundController脚本
			gameSoundController = GameObject.Find("GameSniper").GetComponent<GameSoundController>();
			
			// Unlike the other sound scripts, these sources do not set rolloffMode and keep the
			// AudioSource default.
			AWPShootAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			AWPShootAudio.loop = false;
			AWPShootAudio.playOnAwake = false;  
			AWPShootAudio.clip = gameSoundController.AWPShoot;
			AWPShootAudio.volume = 1.0f;
			
			
			AWPclipinAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			AWPclipinAudio.loop = false;
			AWPclipinAudio.playOnAwake = false;  
			AWPclipinAudio.clip = gameSoundController.AWPclipin;
			AWPclipinAudio.volume = 1.0f;
			
			AWPclipoutAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			AWPclipoutAudio.loop = false;
			AWPclipoutAudio.playOnAwake = false;  
			AWPclipoutAudio.clip = gameSoundController.AWPclipout;
			AWPclipoutAudio.volume = 1.0f;
			
			
			AWPboltAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			AWPboltAudio.loop = false;
			AWPboltAudio.playOnAwake = false;  
			AWPboltAudio.clip = gameSoundController.AWPbolt;
			AWPboltAudio.volume = 1.0f;
			
			
			ScoutShootAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			ScoutShootAudio.loop = false;
			ScoutShootAudio.playOnAwake = false;  
			ScoutShootAudio.clip = gameSoundController.ScoutShoot;
			ScoutShootAudio.volume = 1.0f;
			
			
			ScoutclipinAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			ScoutclipinAudio.loop = false;
			ScoutclipinAudio.playOnAwake = false;  
			ScoutclipinAudio.clip = gameSoundController.Scoutclipin;
			ScoutclipinAudio.volume = 1.0f;
			
			ScoutclipoutAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			ScoutclipoutAudio.loop = false;
			ScoutclipoutAudio.playOnAwake = false;  
			ScoutclipoutAudio.clip = gameSoundController.Scoutclipout;
			ScoutclipoutAudio.volume = 1.0f;
			
			
			ScoutboltAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			ScoutboltAudio.loop = false;
			ScoutboltAudio.playOnAwake = false;  
			ScoutboltAudio.clip = gameSoundController.Scoutbolt;
			ScoutboltAudio.volume = 1.0f;
			
			
			Sg550ShootAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			Sg550ShootAudio.loop = false;
			Sg550ShootAudio.playOnAwake = false;  
			Sg550ShootAudio.clip = gameSoundController.Sg550Shoot;
			Sg550ShootAudio.volume = 1.0f;
			
			
			Sg550clipinAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			Sg550clipinAudio.loop = false;
			Sg550clipinAudio.playOnAwake = false;  
			Sg550clipinAudio.clip = gameSoundController.Sg550clipin;
			Sg550clipinAudio.volume = 1.0f;
			
			
			Sg550clipoutAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			Sg550clipoutAudio.loop = false;
			Sg550clipoutAudio.playOnAwake = false;  
			Sg550clipoutAudio.clip = gameSoundController.Sg550clipout;
			Sg550clipoutAudio.volume = 1.0f;
			
			
			Sg550boltAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			Sg550boltAudio.loop = false;
			Sg550boltAudio.playOnAwake = false;  
			Sg550boltAudio.clip = gameSoundController.Sg550bolt;
			Sg550boltAudio.volume = 1.0f;
			
			
			G3sgShootAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			G3sgShootAudio.loop = false;
			G3sgShootAudio.playOnAwake = false;  
			G3sgShootAudio.clip = gameSoundController.G3sgShoot;
			G3sgShootAudio.volume = 1.0f;
			
			
			G3sgclipinAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			G3sgclipinAudio.loop = false;
			G3sgclipinAudio.playOnAwake = false;  
			G3sgclipinAudio.clip = gameSoundController.G3sgclipin;
			G3sgclipinAudio.volume = 1.0f;
			
			
			G3sgclipoutAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			G3sgclipoutAudio.loop = false;
			G3sgclipoutAudio.playOnAwake = false;  
			G3sgclipoutAudio.clip = gameSoundController.G3sgclipout;
			G3sgclipoutAudio.volume = 1.0f;
			
			pickUpGunAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			pickUpGunAudio.loop = false;
			pickUpGunAudio.playOnAwake = false;  
			pickUpGunAudio.clip = gameSoundController.pickUpGun;
			pickUpGunAudio.volume = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
			
	}
  ///////////////AWP开枪享声音控制/////////////
  private void AWPShootSound() {
		if (!GameData.isSound) {
			return;
		}
		// There is no isPlaying check here, so a new call restarts the shot and schedules one more
		// bolt.
		AWPShootAudio.Play();
		// Bolt-action pattern: the bolt follows 0.6 s after the shot. Invoke finds the method by
		// its name string, so renaming any of these private methods without updating the string
		// silently breaks the sequence.
		Invoke("AWPBoltSound", 0.6f);
  }
  
  //AWP换子弹声音
  private void AWPClipSound() {
		if (!GameData.isSound) {
			return;
		}
		AWPclipoutAudio.Play();
		// Clip-in comes 1.6 s after clip-out for the AWP set, against 1.1 s for Scout and Sg550.
		Invoke("AWPClipInSound", 1.6f);
  }
  
  //换子弹声音
  private void AWPClipInSound() {
		if (!GameData.isSound) {
			return;
		}
		AWPclipinAudio.Play();
  }

  //AWP枪栓声音
  private void AWPBoltSound() {
		if (!GameData.isSound) {
			return;
		}
		AWPboltAudio.Play();
	}
	 ///////////////AWP开枪声音控制/////////////
	 
	 
  ///////////////Scout开枪声音控制/////////////
  private void ScoutShootSound() {
		if (!GameData.isSound) {
			return;
		}
		ScoutShootAudio.Play();
		Invoke("ScoutBoltSound", 0.6f);
  }
  
  //Scout换子弹声音
  private void ScoutClipSound() {
		if (!GameData.isSound) {
			return;
		}
		ScoutclipoutAudio.Play();
		Invoke("ScoutClipInSound", 1.1f);
  }
  
  //换子弹声音
  private void ScoutClipInSound() {
		if (!GameData.isSound) {
			return;
		}
		ScoutclipinAudio.Play();
  }

  //Scout枪栓声音
  private void ScoutBoltSound() {
		if (!GameData.isSound) {
			return;
		}
		ScoutboltAudio.Play();
	}
	 ///////////////Scout开枪声音控制/////////////
	 
	 ///////////////Sg550开枪声音控制/////////////
  private void Sg550ShootSound() {
		if (!GameData.isSound) {
			return;
		}
		Sg550ShootAudio.Play();
		Invoke("Sg550BoltSound", 0.6f);
  }
  
  //Sg550换子弹声音
  private void Sg550ClipSound() {
		if (!GameData.isSound) {
			return;
		}
		Sg550clipoutAudio.Play();
		Invoke("Sg550ClipInSound", 1.1f);
  }
  
  //换子弹声音
  private void Sg550ClipInSound() {
		if (!GameData.isSound) {
			return;
		}
		Sg550clipinAudio.Play();
		// Sg550 reload timeline from ClipSound: a 0.4 s delay, clip-out at 0.4 s, clip-in at 1.5
		// s, bolt at 2.9 s.
		Invoke("Sg550BoltSound", 1.4f);
  }

  //Sg550枪栓声音
  private void Sg550BoltSound() {
		if (!GameData.isSound) {
			return;
		}
		Sg550boltAudio.Play();
	}
	 ///////////////Sg550开枪声音控制/////////////
	 
	 ///////////////G3sg开枪声音控制/////////////
  private void G3sgShootSound() {
		if (!GameData.isSound) {
			return;
		}
		// This is the same 0.11 s restart gate as the AK47 in the character script: calls within
		// the first 0.11 s of a playing shot are dropped.
		if (!G3sgShootAudio.isPlaying || G3sgShootAudio.time > 0.11f) {
			G3sgShootAudio.Play();
		}
  }
  
  //G3sg换子弹声音
  private void G3sgClipSound() {
		if (!GameData.isSound) {
			return;
		}
		G3sgclipoutAudio.Play();
		Invoke("G3sgClipInSound", 1.1f);
  }
  
  //G3sg枪栓声音
  private void G3sgBoltSound() {
		if (!GameData.isSound) {
			return;
		}
		// The G3sg set has no bolt source of its own. The clip-in source is reused, so its clip
		// must be set before every Play.
		G3sgclipinAudio.clip = gameSoundController.G3sgbolt;
		G3sgclipinAudio.Play();
		// G3sg reload sequence from ClipSound: bolt at 0 s, clip-out at 1.5 s, clip-in at 2.6 s,
		// closing bolt at 3.4 s.
		Invoke("G3sgClipSound", 1.5f);
	}
  
  //换子弹声音
  private void G3sgClipInSound() {
		if (!GameData.isSound) {
			return;
		}
		G3sgclipinAudio.clip = gameSoundController.G3sgclipin;
		G3sgclipinAudio.Play();
		Invoke("G3sgBoltSoundEnd", 0.8f);
  }
  
    //G3sg枪栓声音
  private void G3sgBoltSoundEnd() {
		if (!GameData.isSound) {
			return;
		}
		G3sgclipinAudio.clip = gameSoundController.G3sgbolt;
		G3sgclipinAudio.Play();
	}
	 ///////////////G3sg开枪声音控制/////////////
	
	//针对不同枪的开枪声音
	public void ShootSound() {
			// Values 0, 1 and 3 share the AWP sounds; any value outside 0 to 5 plays nothing.
			switch (GameData.curSelectedGun) {
					//0,1,3使用AWP发射时的声音处理
					case 0:
					case 1:
					case 3:
						AWPShootSound();
						break;
					case 2:
						ScoutShootSound();
						break;
					case 4:
						Sg550ShootSound();
						break;
					case 5:
						G3sgShootSound();
						break;
			}
	}
	
	//针对不同枪换子弹弹匣声音
	public void ClipSound() {
			switch (GameData.curSelectedGun) {
					//0,1,3使用AWP时的声音处理
					case 0:
					case 1:
					case 3:
						AWPClipSound();
						break;
					case 2:
						ScoutClipSound();
						break;
					case 4:
						// Only the Sg550 reload starts after a delay, 0.4 s, before its clip-out
						// sound.
						Invoke("Sg550ClipSound", 0.4f);
						break;
					case 5:
						G3sgBoltSound();
						break;
			}
	}
	
	public void ClipInSound() {
	}
	
	public void BoltpullSound() {
	}
}
