/*
 * Removes its own GameObject on the first frame more than duration seconds after Start.
 */
using UnityEngine;

public class DestroyEffect : MonoBehaviour  
{
	float startTime;
	public float duration;
	// Use this for initialization
	void Start () 
	{
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if( Time.time - startTime > duration )
			GameObject.Destroy( this.gameObject );
	}

}
