using UnityEngine;

/// <summary>
/// Receives GangsterS's "playAnimByName" and plays that clip on the gangster's Animation. When a
/// reload clip it played has ended, it sends "ReloadComplete" so the gangster fights again.
/// </summary>
public class GangsterAnimS : MonoBehaviour
{
	string reloadClip;

	void playAnimByName(string clip)
	{
		// GangsterS asks for the reload clip again every 0.2 s; once it has ended, the reload is
		// over instead of starting anew.
		if (clip == reloadClip && !animation.IsPlaying(clip))
		{
			ReloadDone();
			return;
		}
		if (clip.Contains("reload"))
			reloadClip = clip;
		animation.CrossFade(clip);
	}

	void Update()
	{
		if (reloadClip != null && !animation.IsPlaying(reloadClip))
			ReloadDone();
	}

	void ReloadDone()
	{
		reloadClip = null;
		SendMessage("ReloadComplete");
	}
}
