/*
 * Hit by a player shot, it refills life to 100, broadcasts notices and sound, then destroys
 * itself.
 */
using UnityEngine;

public class Medical : MonoBehaviour
{
	public void ApplyDamage()
	{
		Messenger<string,int>.Broadcast("showKillEnemyMsg",string.Empty,3);
		Player.lifeValue = 100;
		Messenger.Broadcast("DrinkMedkitSound");
		Messenger.Broadcast("updatePlayData");
		GameObject.DestroyObject(this.gameObject);
	}
}
