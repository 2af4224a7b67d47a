/*
 * Creates four one-shot AudioSources in Awake, one per clip, and plays them when Player broadcasts
 * ShootSound, ClipSound or BoltpullSound. ClipSound starts a timed chain: clip out after 0.3 s,
 * clip in 0.2 s later, bolt pull 0.8 s after that, so 1.3 s in all.
 */
using UnityEngine;

public class DeagleSoundController : MonoBehaviour {

    public AudioClip Shoot;
    private AudioSource ShootAudio;
    public AudioClip clipin;
    private AudioSource clipinAudio;
    public AudioClip clipout;
    private AudioSource clipoutAudio;
    public AudioClip boltpull;
    private AudioSource boltpullAudio;
    
    private float ShootVolume = 1;
    private float clipinVolume = 1;
    private float clipoutVolume = 1;
    private float boltpullVolume = 1;
    
    void Awake()
    {
        // Separate sources let the reload sounds overlap the shot sound instead of cutting it off.
        ShootAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        ShootAudio.loop = false;
        ShootAudio.playOnAwake = false;
        ShootAudio.clip = Shoot;
        ShootAudio.volume = ShootVolume;

        clipinAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        clipinAudio.loop = false;
        clipinAudio.playOnAwake = false;
        clipinAudio.clip = clipin;
        clipinAudio.volume = clipinVolume;

        clipoutAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        clipoutAudio.loop = false;
        clipoutAudio.playOnAwake = false;
        clipoutAudio.clip = clipout;
        clipoutAudio.volume = clipoutVolume;

        boltpullAudio = (AudioSource)gameObject.AddComponent("AudioSource");
        boltpullAudio.loop = false;
        boltpullAudio.playOnAwake = false;
        boltpullAudio.clip = boltpull;
        boltpullAudio.volume = boltpullVolume;
    }


	// Update is called once per frame
	void Update () 
	{
	
	}
    
    public void ShootSound()
    {
		if(!GameData.isSound)
		{
			return ;
		}
		
        // A shot restarts its sound when it is idle or has played longer than ShootingInterval; a
        // faster retrigger lets the current sound go on. Example: 0.15 s into playback with a 0.2
        // s interval, nothing restarts.
        if (!ShootAudio.isPlaying || ShootAudio.time > Player.ShootingInterval)
        {
            ShootAudio.Play();
        }
    }
    
	public void ClipSound()
	{
		Invoke("ClipOutSound",0.3f);
	}
	
    public void ClipOutSound()
    {
		if(!GameData.isSound)
		{
			return ;
		}
		
        // If sound is off or this clip is still playing, the chain stops here and the later reload
        // sounds are skipped.
        if (!clipoutAudio.isPlaying)
        {
            clipoutAudio.Play();
            Invoke("ClipInSound",0.2f);
        }
        
    }
    
    public void ClipInSound()
    {
		if(!GameData.isSound)
		{
			return ;
		}
		
        if (!clipinAudio.isPlaying)
        {
            clipinAudio.Play();
            Invoke("BoltpullSound",0.8f);
        }
    }
    
    public void BoltpullSound()
    {
		if(!GameData.isSound)
		{
			return ;
		}
		
        if (!boltpullAudio.isPlaying)
        {
            boltpullAudio.Play();
        }
    }

}
