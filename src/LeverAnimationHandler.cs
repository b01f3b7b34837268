/*
 * Moves the object back and forth along z by 0.1 units per frame. It advances until it has
 * travelled 5 units, then steps back to its start, and repeats this indefinitely.
 */
using UnityEngine;

public class LeverAnimationHandler : MonoBehaviour {
	private float maxDist=5;
	private float distInc=0.1f;
	private float currDist=0;
	private Vector3 currPos;
	private bool isIncreasing=true;
	
	#region Public_
	public float DistInc
	{
		get
		{
		    return distInc;	
		}
	}
	
	public bool IsIncreasing
	{
		get
		{
			return isIncreasing;
		}
	}
	#endregion
	
	#region Pri_
	#region UnityFunction_
	// Use this for initialization
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		MoveLever();
	}
	#endregion
	
	
	void MoveLever()
	{
		
		currPos=transform.position;
		
		
		// Direction flips only at the two ends. Steps are per frame, not scaled by time, so the
		// speed depends on the frame rate.
		if(currDist<=0)
		{
			isIncreasing=true;
		}
		else
		if(currDist>=maxDist)
		{
			isIncreasing=false;
		}
	
		if(isIncreasing)
		{
		currDist+=distInc;
		transform.position=new Vector3(currPos.x,currPos.y,currPos.z+distInc);
		}
		else
		{
		currDist-=distInc;
		transform.position=new Vector3(currPos.x,currPos.y,currPos.z-distInc);	
		}
		
	}
	#endregion
}
