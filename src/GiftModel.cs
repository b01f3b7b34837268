/*
 * Drives a dropped gift. Shortly after spawning it plays its sound. On its first collision it
 * pushes nearby non-gift rigidbodies away from a point at height 10 over it. For the first two
 * seconds it also shoves any gift it hits toward negative z. Each frame its mass is recalculated
 * from its local z, and once LockVibrationAfterSeconds has fired, upward velocity is turned
 * downward.
 */
using UnityEngine;

public class GiftModel : MonoBehaviour {

	private bool isCollisionEnterEnabled=true;
	bool lockVibration=false;
	bool hasExploded;
	float posMass;
	private float explosionRadius = 4.0F;
    private float explosionPower = 50000.0F;
	
	#region Pri_
	#region Unity_Function
	// Use this for initialization
	void Start () {
		hasExploded=false;
		Invoke("DisableCollisionMethod",2);
		Invoke("PlaySound",0.6f);
	}

	void PlaySound()
	{
		GetComponent<AudioSource>().Play();
	}

	void DisableCollisionMethod()
	{
		isCollisionEnterEnabled=false;	
	}
	
	
	// Update is called once per frame
	void Update () {
		
		if(lockVibration)
		{
			// Only upward motion is reversed and spin is cleared, which stops the gift bouncing
			// once it is locked.
			if(rigidbody.velocity.y>0)
			{
				rigidbody.velocity=new Vector3(rigidbody.velocity.x,-rigidbody.velocity.y,rigidbody.velocity.z);
				rigidbody.angularVelocity=new Vector3(0,0,0);
			}
		}
		
		// Mass grows with z. At local z 1.2, CeilToInt gives 2, so (2+6)*100 = 800. At z -1 it
		// gives 500, which is under 600, so the mass becomes 50. At z -6 or below the result is 0
		// or less and the previous mass is kept.
		float mass=(Mathf.CeilToInt(transform.localPosition.z)+6)*100f;
		if(mass<600)
		{
			mass/=10;
		}
		if(mass>0)
			rigidbody.mass=mass;
		
	}
	#endregion
	#endregion
	
	#region Public_
	public void LockVibrationAfterSeconds(int time)
	{
	      Invoke("Lock",time);	
	}
	
	void Lock()
	{
	      lockVibration =true;	
	}
	#endregion Public_
	
	void OnCollisionEnter( Collision collision ) 
	{
	    if( !hasExploded )
	    {
	        Collider[] cols = Physics.OverlapSphere( transform.position, explosionRadius );
	         foreach( Collider col in cols )
	         {
	                  if (!col)
	                          continue;
	                 if( col.transform != transform && col.rigidbody != null && col.transform.tag != "Gift" )
	                     col.rigidbody.AddExplosionForce( explosionPower,new Vector3(transform.position.x,10,transform.position.z), explosionRadius );
	         }
	         // This is set after the scan, so each gift explodes on its first collision only.
	         hasExploded = true;
	     }
		if(isCollisionEnterEnabled)
		{
		if(collision.gameObject.rigidbody!=null)
		{
			if(collision.gameObject.tag=="Gift")
			{
				collision.gameObject.rigidbody.velocity=new Vector3(0,0,-15);
			}
		}
		}
	}
	
}
