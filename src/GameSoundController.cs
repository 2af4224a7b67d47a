/*
 * Holds the menu and weapon clips that other sound scripts read from it, and plays menu-level
 * effects in response to named messages. Awake creates two AudioSources and registers a handler
 * for each message. The first source is shared by the button, medkit, money and weapon-switch
 * sounds. The second is kept for the empty-gun click. Every handler returns at once when
 * GameData.isSound is false.
 */
using UnityEngine;
	
//声音控制脚本
public class GameSoundController : MonoBehaviour {		
		//菜单点击声音
		public AudioClip button;
		private AudioSource commonAudio;
		private float buttonVolume = 1.0f;
		public AudioClip dryFireClip;
		private AudioSource dryFireAudio;
		private float dryFireVolume = 1.0f;
		
		public AudioClip[] footStepClips;
		/// <summary>
		/// GangsterSoundControllerS reads this array and picks one entry at random per death, so it
		/// needs at least one clip.
		/// </summary>
		public AudioClip[] dieClips;
		public AudioClip Ak47Shoot;
		public AudioClip Ak47clipin;
		public AudioClip Ak47clipout;
		public AudioClip Ak47boltpull;

		public AudioClip Shoot;
		public AudioClip clipin;
		public AudioClip clipout;
		public AudioClip boltpull;

		public AudioClip drinkMedkit;
		public AudioClip moneyTake;
		public AudioClip switchShot;
		public AudioClip AWPShoot;
		public AudioClip AWPclipin;
		public AudioClip AWPclipout;
		public AudioClip AWPbolt;
		public AudioClip ScoutShoot;
		public AudioClip Scoutclipin;
		public AudioClip Scoutclipout;
		public AudioClip Scoutbolt;
		public AudioClip Sg550Shoot;
		public AudioClip Sg550clipin;
		public AudioClip Sg550clipout;
		public AudioClip Sg550bolt;
		public AudioClip G3sgShoot;
		public AudioClip G3sgclipin;
		public AudioClip G3sgclipout;
		public AudioClip G3sgbolt;
		public AudioClip pickUpGun;
		
		/// <summary>
		/// Setup happens in Awake so the sources and listeners exist before other components' Start
		/// methods read the public clips or send messages.
		/// </summary>
		private void Awake () {
				//加载音频
				commonAudio = gameObject.AddComponent("AudioSource") as AudioSource;
				//不循环播放
				commonAudio.loop = false;
				commonAudio.playOnAwake = false;  
				commonAudio.clip = button;
				commonAudio.volume = buttonVolume;
				commonAudio.rolloffMode = AudioRolloffMode.Linear;
				//注册消息
				Messenger.AddListener("buttonClick", buttonClick);
				
				//加载没子弹音频
				dryFireAudio = gameObject.AddComponent("AudioSource") as AudioSource;
				//不循环播放
				dryFireAudio.loop = false;
				dryFireAudio.playOnAwake = false;  
				dryFireAudio.clip = dryFireClip;
				dryFireAudio.volume = dryFireVolume;
				dryFireAudio.rolloffMode = AudioRolloffMode.Linear;
				//注册消息
				Messenger.AddListener("dryFire", dryFire);
				
				//喝药声音
				Messenger.AddListener("DrinkMedkitSound", DrinkMedkitSound);
				//拿钱的声音
				Messenger.AddListener("MoneyTakeSound", MoneyTakeSound);
				//切换武器声音
				Messenger.AddListener("SwitchShotSound", SwitchShotSound);

		}
		
		// Update is called once per frame
		void Update () {
				
		}

	//按键声音
  public void buttonClick() {
			if (!GameData.isSound) {
				return;
			}
			// Because these four effects share commonAudio, each call swaps the clip and restarts
			// the source, cutting off whichever effect was still playing.
			commonAudio.clip = button;
			commonAudio.Play();
  }
  
  //喝药声音
  public void DrinkMedkitSound() {
			if (!GameData.isSound) {
				return;
			}
			commonAudio.clip = drinkMedkit;
			commonAudio.Play();
  }
  
  //拿钱的声音
  public void MoneyTakeSound() {
			if (!GameData.isSound) {
				return;
			}
			commonAudio.clip = moneyTake;
			commonAudio.Play();
  }
  
   //切换武器声音
  public void SwitchShotSound() {
			if (!GameData.isSound) {
				return;
			}
			commonAudio.clip = switchShot;
			commonAudio.Play();
  }
  
  //没子弹声音
  public void dryFire() {
			if (!GameData.isSound) {
				return;
			}
			// Skipping Play while the click is still sounding keeps repeated trigger pulls on an
			// empty gun from restarting it on every call.
			if (!dryFireAudio.isPlaying) {
					dryFireAudio.Play();
			}
  }
}
