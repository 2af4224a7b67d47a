/*
 * On its first collision, the bomb spawns bombBz at its position, damages every Gangsters- or
 * Medical-tagged object within 5 units, and destroys itself. Gangsters in range lose their
 * NavMeshAgent and gain a Rigidbody of mass 10, so the blast force moves them by physics.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	
	public GameObject bombBz;
	bool bDestroyed;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter( Collision collision )
	{
		// Keeps later collisions, which can arrive before Destroy takes effect, from setting off a
		// second blast.
		if( !bDestroyed )
		{
			Instantiate( bombBz, this.transform.position, Quaternion.identity );
			bDestroyed = true;
			GameObject[] gangsters = GameObject.FindGameObjectsWithTag( "Gangsters" );
			GameObject[] Medicals = GameObject.FindGameObjectsWithTag( "Medical" );
			foreach( GameObject gangsterobj in gangsters )
			{
				 
				float distance = Vector3.Distance( gangsterobj.transform.position, this.transform.position );
				if( distance <= 5 )
				{
					Vector3 foreceVect = Vector3.Normalize( gangsterobj.transform.position - this.transform.position );
					// Lift equals the larger horizontal component, e.g. direction (0.6, 0, 0.8)
					// becomes (0.6, 0.8, 0.8).
					if( Mathf.Abs( foreceVect.z ) > Mathf.Abs( foreceVect.x ) )
						foreceVect.y = Mathf.Abs( foreceVect.z );
                    else
                        foreceVect.y = Mathf.Abs( foreceVect.x );
	
					gangsterobj.SendMessage( "ApplyDamage", false );
					Destroy( gangsterobj.GetComponent( "NavMeshAgent" ) );
					Rigidbody rigidbody = (Rigidbody)gangsterobj.AddComponent("Rigidbody");
					rigidbody.mass = 10;
					// Force falls with distance: at 2 units the vector is scaled by 5000 × 8 × 0.1
					// = 4000.
					gangsterobj.rigidbody.AddForce( foreceVect * 5000 * (10-distance) * .1f );
				}
			}
			
			foreach( GameObject Medicalobj in Medicals)
			{
				float distance = Vector3.Distance( Medicalobj.transform.position, this.transform.position );
				if( distance <= 5 )
				{
					Medicalobj.SendMessage( "ApplyDamage" );
				}
			}

			DestroyObject( this.gameObject );
		}
	}
}
