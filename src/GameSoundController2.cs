/*
 * Plays wave, level, hit, grenade, radio, praise and heartbeat cues when their messages arrive,
 * and drives ambient noise from the game state each frame. Start adds one AudioSource per cue
 * group and registers the handlers; the next-wave and next-level cues share one source. Update
 * switches between looping menu noise outside GAMEPLAY and, inside it, timed scene noise, radio
 * chatter and a low-health heartbeat. Two timestamps track the timed sounds, and zero in either
 * means that cycle has not started yet. Each play method returns early when GameData.isSound is
 * false.
 */
using UnityEngine;
	
//游戏声音控制脚本
public class GameSoundController2 : MonoBehaviour {
		//下一波声音
		public AudioClip nextWave;
		private AudioSource commonAudio;
		
		//下一关声音
		public AudioClip nextLevel;
		
		//打中广告人或僵尸声音
		public AudioClip[] hit;
		private AudioSource hitAudio;
		
		//手榴弹警告声音
		public AudioClip grenadeWarn;
		private AudioSource grenadeWarnAudio;
		
		//角色说话声音
		public AudioClip[] radio;
		private AudioSource radioAudio;
		
		//场景内嘈杂声音
		public AudioClip[] sceneSound;
		private AudioSource sceneSoundAudio;
		
		//菜单中嘈杂声音
		public AudioClip menuSound;
		private AudioSource menuSoundAudio;
		
		//nice! good!声音
		public AudioClip[] niceSound;
		private AudioSource niceSoundAudio;
		
		//角色心跳声音
		public AudioClip heart_beatSound;
		private AudioSource heart_beatSoundAudio;
		
		/// <summary>
		/// Time.time of the last scene-noise swap; zero means none yet, so the first GAMEPLAY frame
		/// starts one immediately.
		/// </summary>
		private float PlaySceneSoundTime;
		/// <summary>
		/// Time.time of the last radio line or of its first scheduling; zero makes Update schedule
		/// the first line five seconds ahead.
		/// </summary>
		private float PlayRadioTime;
	
	// Use this for initialization
	void Start () {
			//下一波声音
			commonAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			//不循环播放
			commonAudio.loop = false;
			commonAudio.playOnAwake = false;  
			commonAudio.clip = nextWave;
			commonAudio.volume = 1.0f;
			commonAudio.rolloffMode = AudioRolloffMode.Linear;
			Messenger.AddListener("PlayNextWaveSound", PlayNextWaveSound);
			Messenger.AddListener("PlayNextLevelSound", PlayNextLevelSound);
			
			//打广告人或僵尸声音
			hitAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			hitAudio.loop = false;
			hitAudio.playOnAwake = false;  
			// Taking element 0 here requires hit, radio and sceneSound each to hold at least one
			// clip by the time Start runs.
			hitAudio.clip = hit[0];
			hitAudio.volume = 1.0f;
			hitAudio.rolloffMode = AudioRolloffMode.Linear;
			Messenger.AddListener("PlayHit", PlayHit);
			
			//手榴弹警告声音
			grenadeWarnAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			grenadeWarnAudio.loop = false;
			grenadeWarnAudio.playOnAwake = false;  
			grenadeWarnAudio.clip = grenadeWarn;
			grenadeWarnAudio.volume = 1.0f;
			grenadeWarnAudio.rolloffMode = AudioRolloffMode.Linear;
			Messenger.AddListener("PlayGrenadeWarn", PlayGrenadeWarn);
			
			//角色说话声音
			radioAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			radioAudio.loop = false;
			radioAudio.playOnAwake = false;  
			radioAudio.clip = radio[0];
			radioAudio.volume = 1.0f;
			radioAudio.rolloffMode = AudioRolloffMode.Linear;
			Messenger.AddListener("PlayRadio", PlayRadio);
			
			//场景内嘈杂声音
			sceneSoundAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			sceneSoundAudio.loop = true;
			// Looping with a random clip swapped in every ten seconds by Update while in
			// GAMEPLAY.
			sceneSoundAudio.playOnAwake = true;  
			sceneSoundAudio.clip = sceneSound[0];
			sceneSoundAudio.volume = 0.5f;
			sceneSoundAudio.rolloffMode = AudioRolloffMode.Linear;
			Messenger.AddListener("PlaySceneSound", PlaySceneSound);
			
			//菜单中嘈杂声音
			menuSoundAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			menuSoundAudio.loop = true;
			menuSoundAudio.playOnAwake = false;  
			menuSoundAudio.clip = menuSound;
			menuSoundAudio.volume = 1.0f;
			menuSoundAudio.rolloffMode = AudioRolloffMode.Linear;
			Messenger.AddListener("PlayMenuSoundAudio", PlayMenuSoundAudio);
			
			
			//nice! good!声音
			niceSoundAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			niceSoundAudio.loop = false;
			niceSoundAudio.playOnAwake = false;  
			// No clip is assigned here; PlayNiceSound picks one on every call.
			niceSoundAudio.volume = 1.0f;
			niceSoundAudio.rolloffMode = AudioRolloffMode.Linear;
			Messenger.AddListener("PlayNiceSound", PlayNiceSound);
			
			//角色心跳声音
			heart_beatSoundAudio = gameObject.AddComponent("AudioSource") as AudioSource;
			heart_beatSoundAudio.loop = false;
			heart_beatSoundAudio.playOnAwake = false; 
			heart_beatSoundAudio.clip = heart_beatSound;
			heart_beatSoundAudio.volume = 1.0f;
			heart_beatSoundAudio.rolloffMode = AudioRolloffMode.Linear;
			Messenger.AddListener("PlayHeart_beatSound", PlayHeart_beatSound);
	}
	
	//下一波声音
  public void PlayNextWaveSound() {
			if (!GameData.isSound) {
				return;
			}
			commonAudio.clip = nextWave;
			commonAudio.Play();
	}
	
	//下一关声音
  public void PlayNextLevelSound() {
			if (!GameData.isSound) {
				return;
			}
			commonAudio.clip = nextLevel;
			commonAudio.Play();
	}
	
	//打中广告人或僵尸声音
  public void PlayHit() {
			if (!GameData.isSound) {
				return;
			}
			// Random.Range with int arguments excludes the upper bound, so with three clips the
			// index is 0, 1 or 2.
			hitAudio.clip = hit[Random.Range(0, hit.Length)];
			hitAudio.Play();
	}
	
	//警告声音
  public void PlayGrenadeWarn() {
			if (!GameData.isSound) {
				return;
			}
			grenadeWarnAudio.Play();
	}
	
	//角色说话声音
  public void PlayRadio() {
			// The timestamp is set before the sound checks, so a muted or non-play state still
			// resets the fifteen second wait.
			PlayRadioTime = Time.time;
			if (!GameData.isSound || GameData.gameState != GameState.GAMEPLAY) {
				return;
			}
			radioAudio.clip = radio[Random.Range(0, radio.Length)];
			radioAudio.Play();
	}
	
	//场景嘈杂声音
  public void PlaySceneSound() {
			if (!GameData.isSound || GameData.gameState != GameState.GAMEPLAY) {
				return;
			}
			sceneSoundAudio.clip = sceneSound[Random.Range(0, sceneSound.Length)];
			sceneSoundAudio.Play();
	}
	
	//菜单中嘈杂声
  public void PlayMenuSoundAudio() {
			if (!GameData.isSound) {
				return;
			}
			menuSoundAudio.Play();
	}
	
	//nice!声音
  public void PlayNiceSound() {
			if (!GameData.isSound) {
				return;
			}
			niceSoundAudio.clip = niceSound[Random.Range(0, niceSound.Length)];
			niceSoundAudio.Play();
	}
	
	//角色心跳声音
  private void PlayHeart_beatSound() {
			if (!GameData.isSound) {
				return;
			}
			heart_beatSoundAudio.Play();
	}
	
	// Update is called once per frame
	void Update () {
		// In GAMEPLAY menu noise pauses and scene noise, radio and
		// heartbeat run. Any other state plays menu noise and stops scene noise.
		if (GameData.gameState == GameState.GAMEPLAY) {
			if (menuSoundAudio.isPlaying) {
				menuSoundAudio.Pause();
			}
			// Example: entering GAMEPLAY at Time.time 20 plays scene noise at once and stores 20;
			// the next swap happens on the first frame at or after 30.
			if (PlaySceneSoundTime == 0) {
					PlaySceneSound();
					PlaySceneSoundTime = Time.time;
			} else {
				if (Time.time-PlaySceneSoundTime >= 10) {
					PlaySceneSound();
					PlaySceneSoundTime = Time.time;
				}
			}
			// Trace: the first GAMEPLAY frame at 20 schedules PlayRadio for 25 and stores 20. At
			// 25, PlayRadio stores 25, so Update's fifteen-second check next fires at 40 and then
			// every fifteen seconds.
			if (PlayRadioTime == 0) {
					Invoke("PlayRadio", 5f);
					PlayRadioTime = Time.time;
			} else {
				if (Time.time-PlayRadioTime >= 15) {
					PlayRadio();
				}
			}
			// The heartbeat is not looped, so it restarts each time it ends while lifeValue is at
			// most 50 and not exactly 0.
			if (Player.lifeValue <= 50 && Player.lifeValue != 0) {
				if (!heart_beatSoundAudio.isPlaying) {
					PlayHeart_beatSound();
				}
			}
		} else {
			// Menu noise restarts only when sound is enabled, while the pause above and the stop
			// below happen regardless of that setting.
			if (!menuSoundAudio.isPlaying && GameData.isSound) {
					menuSoundAudio.Play();
			}
			if (sceneSoundAudio.isPlaying) {
					sceneSoundAudio.Stop();
			}
		}
	}
}
