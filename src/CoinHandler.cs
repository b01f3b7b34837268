/*
 * Plays the coin's sound half a second after Start and sets its rigidbody mass from its local z
 * each frame. While the static isEnabled is true, every fourth frame nudges the coin's y by a tiny
 * sine offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinHandler : MonoBehaviour {
	private bool hasCollided = false;
	private GameObject collGObj = null;
	private GameObject collPrev = null;
	private bool isPusher2;
	public static bool isEnabled = true;
	private LeverAnimationHandler leverAnimHandler;
	private List<float> yPointList;
	private Vector3 currLocalPos = new Vector3(0,0,0);
	private bool isVibStopped = false;
	float prevYPos = 0.0f;
	private bool CanUpdate = true;
	private float angle;
	
	// Use this for initialization
	void Start () {
		yPointList = new List<float>();
		rigidbody.solverIterationCount = 1;
		this.Invoke("PlaySound", 0.5f);
	}
	
	void PlaySound(){
		GetComponent<AudioSource>().Play();
	}
	
	int updateCount;
	Vector3 pos;
	// Update is called once per frame
	void Update () {
		updateCount = (updateCount + 1)%4;
		if (isEnabled && updateCount == 0){
			pos = transform.localPosition;
			transform.localPosition = new Vector3(pos.x,pos.y + Mathf.Sin(angle) * 0.0001f,pos.z);
			angle+=1;
		}
		// Example: z=-1.5 rounds up to -1, giving 500, which is below 600, so the mass becomes 50;
		// z=-6.2 gives 0 and leaves the mass unchanged.
		float mass = (Mathf.CeilToInt(transform.localPosition.z)+6) * 100;
		if (mass < (6 * 100)){
			mass = mass/10;
		}
		if (mass > 0){
			rigidbody.mass = mass;
		}
	}
}
