/*
 * Gives a character its own death and gun sounds, built from clips held by the GameSoundController
 * on the object named GameSniper. Start puts those clips into one AudioSource per sound. Different
 * sounds can therefore overlap, while a repeated sound is gated by its own source's state. Shot
 * methods allow a restart only after a short playback time, and reload methods chain clip-out,
 * clip-in and bolt sounds through Invoke delays. Each step that plays a sound checks
 * GameData.isSound, so muting mid-reload stops the rest of the chain.
 */
using UnityEngine;
	
//角色声音
public class GangsterSoundControllerS : MonoBehaviour {		
		private AudioClip[] dieClips;
		private AudioSource dieAudio;
		private float dieVolume = 1.0f;
		
		//Ak47声音
		private AudioSource Ak47ShootAudio;
		private AudioSource Ak47clipinAudio;
		private AudioSource Ak47clipoutAudio;
		private AudioSource Ak47boltpullAudio;
		/// <summary>
		/// Shot sources are quieter than the reload and death sounds, at 0.4 against 1.0.
		/// </summary>
		private float Ak47ShootVolume = 0.4f;
		private float Ak47clipinVolume = 1.0f;
		private float Ak47clipoutVolume = 1.0f;
		private float Ak47boltpullVolume = 1.0f;
		
		private AudioSource ShootAudio;
		private AudioSource clipinAudio;
		private AudioSource clipoutAudio;
		private AudioSource boltpullAudio;
		private float ShootVolume = 0.4f;
		private float clipinVolume = 1.0f;
		private float clipoutVolume = 1.0f;
		private float boltpullVolume = 1.0f;
		private int st = 1;
	// Use this for initialization
	private int index;
	void Start () {
			//获取GameSoundController脚本
			GameSoundController gameSoundController = GameObject.Find("GameSniper").GetComponent<GameSoundController>();
			dieClips = gameSoundController.dieClips;
			//初始化角色死亡声音
			dieAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			dieAudio.loop = false;
			dieAudio.playOnAwake = false;  
			// dieClips needs at least one entry; PlayerdDie replaces this clip at random on each
			// death.
			dieAudio.clip = dieClips[0];
			dieAudio.volume = dieVolume;
			dieAudio.rolloffMode = AudioRolloffMode.Linear;
			
			//初始化Ak47声音
			Ak47ShootAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			Ak47ShootAudio.loop = false;
			Ak47ShootAudio.playOnAwake = false;  
			Ak47ShootAudio.clip = gameSoundController.Ak47Shoot;
			Ak47ShootAudio.volume = Ak47ShootVolume;
			Ak47ShootAudio.rolloffMode = AudioRolloffMode.Linear;
			//Ak47换子弹声音
			Ak47clipinAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			Ak47clipinAudio.loop = false;
			Ak47clipinAudio.playOnAwake = false;  
			Ak47clipinAudio.clip = gameSoundController.Ak47clipin;
			Ak47clipinAudio.volume = Ak47clipinVolume;
			Ak47clipinAudio.rolloffMode = AudioRolloffMode.Linear;
			Ak47clipoutAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			Ak47clipoutAudio.loop = false;
			Ak47clipoutAudio.playOnAwake = false;  
			Ak47clipoutAudio.clip = gameSoundController.Ak47clipout;
			Ak47clipoutAudio.volume = Ak47clipoutVolume;
			Ak47clipoutAudio.rolloffMode = AudioRolloffMode.Linear;
			Ak47boltpullAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			Ak47boltpullAudio.loop = false;
			Ak47boltpullAudio.playOnAwake = false;  
			Ak47boltpullAudio.clip = gameSoundController.Ak47boltpull;
			Ak47boltpullAudio.volume = Ak47boltpullVolume;
			Ak47boltpullAudio.rolloffMode = AudioRolloffMode.Linear;

			//初始化其他枪声音
			ShootAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			ShootAudio.loop = false;
			ShootAudio.playOnAwake = false;  
			ShootAudio.clip = gameSoundController.Shoot;
			ShootAudio.volume = ShootVolume;
			ShootAudio.rolloffMode = AudioRolloffMode.Linear;
			//其他枪换子弹声音
			clipinAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			clipinAudio.loop = false;
			clipinAudio.playOnAwake = false;  
			clipinAudio.clip = gameSoundController.clipin;
			clipinAudio.volume = clipinVolume;
			clipinAudio.rolloffMode = AudioRolloffMode.Linear;
			clipoutAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			clipoutAudio.loop = false;
			clipoutAudio.playOnAwake = false;  
			clipoutAudio.clip = gameSoundController.clipout;
			clipoutAudio.volume = clipoutVolume;
			clipoutAudio.rolloffMode = AudioRolloffMode.Linear;
			boltpullAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			boltpullAudio.loop = false;
			boltpullAudio.playOnAwake = false;  
			boltpullAudio.clip = gameSoundController.boltpull;
			boltpullAudio.volume = boltpullVolume;
			boltpullAudio.rolloffMode = AudioRolloffMode.Linear;
	}
	
	// Update is called once per frame
	private float steptime;
	void Update () {
			
	}
	
  //角色死亡
  public void PlayerdDie() {
			if (!GameData.isSound) {
				return;
			}
			// While a death cry is playing, further calls are ignored rather than restarting or
			// stacking it.
			if (!dieAudio.isPlaying) {
					int index = Random.Range(0, dieClips.Length);
					dieAudio.clip = dieClips[index];
					dieAudio.Play();
			}
  }
  //Ak47开枪声音
  public void AK47ShootSound() {
			if (!GameData.isSound) {
				return;
			}
			// A shot restarts the clip only when it has stopped or has played past 0.11 s. Calls
			// closer together than that are dropped, capping audible shots at about nine per
			// second.
			if (!Ak47ShootAudio.isPlaying || Ak47ShootAudio.time > 0.11) {
					Ak47ShootAudio.Play();
			}
  }
  //Ak47换子弹声音
  public void AK47ClipSound() {
			if (!GameData.isSound) {
				return;
			}
			if (!Ak47clipoutAudio.isPlaying) {
					Ak47clipoutAudio.Play();
					// Clip-in follows 1.7 s after clip-out. If clip-out was already playing,
					// neither the sound nor the follow-up is triggered.
					Invoke("AK47ClipInSound", 1.7f);
			}
  }
  //Ak47换子弹声音
  public void AK47ClipInSound() {
			if (!GameData.isSound) {
				return;
			}
			if (!Ak47clipinAudio.isPlaying) {
					Ak47clipinAudio.Play();
			}
  }
    //Ak47枪栓声音
  public void AK47BoltpullSound() {
			if (!GameData.isSound) {
				return;
			}
			if (!Ak47boltpullAudio.isPlaying) {
					Ak47boltpullAudio.Play();
			}
  }
  
  //其他枪开枪声音
  public void GunShootSound() {
			if (!GameData.isSound) {
				return;
			}
			// The restart threshold is the player's ShootingInterval. With an interval of 0.2, a
			// call 0.15 s into the clip is dropped and one at 0.25 s restarts it.
			if (!ShootAudio.isPlaying || ShootAudio.time > Player.ShootingInterval) {
					ShootAudio.Play();
			}
  }
  
  //其他枪换子弹声音
  public void GunClipSound() {
			// Timeline from this call: clip-out at 0.3 s, clip-in at 0.5 s, bolt pull at 1.3 s.
			// Each step schedules the next only if it actually played, and the method names in
			// these Invoke strings must match exactly.
			Invoke("GunClipOutSound", 0.3f);
  }
  //换子弹声音
  public void GunClipOutSound() {
			if (!GameData.isSound) {
				return;
			}
			if (!clipoutAudio.isPlaying) {
					clipoutAudio.Play();
					Invoke("GunClipInSound", 0.2f);
			}
  }
  
  //其他枪换子弹声音
  public void GunClipInSound() {
			if (!GameData.isSound) {
				return;
			}
			if (!clipinAudio.isPlaying) {
					clipinAudio.Play();
					Invoke("GunBoltpullSound", 0.8f);
			}
  }
  
  //換枪栓声音
  public void GunBoltpullSound() {
			if (!GameData.isSound) {
				return;
			}
			if (!boltpullAudio.isPlaying) {
					boltpullAudio.Play();
			}
  }
}
