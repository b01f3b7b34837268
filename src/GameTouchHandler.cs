/*
 * Turns a long press on the coin-drop collider into a spent coin. A touch start records the object
 * under the finger, and a touch end clears it. On a long press with coins left, it takes one coin
 * from the scene controller, clones the first pooled coin under coinsParent with gravity and a
 * random sideways spin, and dims the current circle. Each drop lowers currCircle. The dimmed
 * circle relights after 3 seconds, unless the count reaches zero; then the collider is hidden, a
 * countdown shows, and after 4 seconds every circle relights and the collider returns.
 */
using UnityEngine;
using System;

public class GameTouchHandler : TouchHandler  
{
	public UISprite[] circlesArr;
	public UILabel timeLeft;

	// ------- relative constants -----------
	private const string COIN_DROP_COLLIDER = "CoinDropCollider";

	//-------------------------------------
	private int currTime;
	public GameObject CoinDropColliderGameObj; 
	GameObject touchedGameObj;
	
	public GameObject coinsPoolParent;
	public GameObject coinsParent;
	GameObject coin;
	int coinsDropCounter;

	/// <summary>
	/// Always the pool's first child; Instantiate makes a clone, so this same child serves as the
	/// template for every drop.
	/// </summary>
	public GameObject CoinToInstantiate
	{
		get 
		{
			return coinsPoolParent.transform.GetChild(0).gameObject;
		}
	}

	string timeLeftPrefix = string.Empty;
	
	int currCircle = 4; //on which circle prefab istantiation is Taking;
	
	public void Start()
	{
		timeLeft.gameObject.SetActive(false);
	}
	
	protected override void OnTouchStart(Vector3 tapPosition, ScreenTouchType touchType)
	{
		touchedGameObj = GetTouchedGameObj (tapPosition);
	}
	
	protected override void OnTouchMoved (Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType)
	{

	}
	
	protected override void OnTouchEnd (Vector3 tapPosition, float duration,ScreenTouchType touchType)
	{
		touchedGameObj = null;
	}
	
	protected override void OnTouchLong ()
	{
		GameSceneController gsController = Util.GetGameSceneController();
		
		if(touchedGameObj != null && touchedGameObj.name == COIN_DROP_COLLIDER && gsController.UserCoins > 0 )
		{
			gsController.UserCoins--;
			gsController.userCoinsLabel.text = string.Empty + gsController.UserCoins;
			
			Debug.Log( CoinToInstantiate.name );
			coin  = Instantiate( CoinToInstantiate ) as GameObject;
			// The template's local scale is captured before reparenting, because assigning a
			// parent keeps world scale and can change local scale; it is restored below.
			Vector3 scale = coin.transform.localScale;
			coin.SetActive( true );
			

            coin.transform.parent = coinsParent.transform;

			coin.rigidbody.useGravity = true;
			
			
			int multiply = 1;
			//  ----------- Generate Left And Right Movement Direction Randormly -------------
			float left = 100;
			System.Random random = new System.Random();
			// Next(0,2) yields 0 or 1, so the spin about y is +100 or -100 with equal odds.
			int val= random.Next(0,2);
			if(val == 0)
				multiply = 1;
			else multiply = -1;
			
			left = left * multiply;
			coin.rigidbody.angularVelocity = new Vector3 ( 0f, left , 100f);
			
			// World position is set first, then local y is forced to 21 in coinsParent's space
			// while x and z are kept.
			coin.transform.position = collisionVector;

			Vector3 pos = coin.transform.localPosition;
			coin.transform.localPosition = new Vector3(pos.x, 21, pos.z);
			coin.transform.localScale = scale;
			
			coinsDropCounter++;
			
			// currCircle is decremented before dimming, so starting from 4 the first drop dims
			// circle 3.
			currCircle--;
			OnCircleUnglow();
			
			//--- check ---- 
			if( currCircle == 0)
			{
				//-- stop touch handler ---
				CancelInvoke("OnCircleGlow");
				DisableCoinCollider();
				timeLeft.gameObject.SetActive(true);
				
				Invoke("EnableAllCirclesAndCollider", 4);
				currTime = 5;
				timeLeft.text = timeLeftPrefix + currTime;
				InvokeRepeating("IncrementCounter", 0 ,1 );
				
			}
			else
			{
				Invoke("OnCircleGlow", 3);
			}
		}
	}
	
	/// <summary>
	/// Started with currTime 5: successive calls show 5, 4, 3, 2, 1, and the call that finds
	/// currTime at 0 cancels the repeat.
	/// </summary>
	void IncrementCounter()
	{
		if( currTime == 0)
		{
			CancelInvoke("IncrementCounter");
		}
		else
		{
			timeLeft.text = timeLeftPrefix + currTime;
		}
		
		currTime--;
	}
	
	
	/// <summary>
	/// Each call of OnCircleGlow lights currCircle and then advances it; from 0 this lights every
	/// index and leaves currCircle equal to circlesArr.Length.
	/// </summary>
	void EnableAllCirclesAndCollider()
	{
		for(int i=0; i< circlesArr.Length ; i++)
		{
			OnCircleGlow();
		}
		
		EnableCoinCollider();
		timeLeft.gameObject.SetActive(false);
	}
	
	void OnCircleGlow()
	{
		circlesArr[currCircle].color = new Color(1,1,1); 
		currCircle++;
	}
	
	void OnCircleUnglow()
	{
		circlesArr[currCircle].color = new Color(0,0,0); 
	}
	
	void DisableCoinCollider()
	{
		CoinDropColliderGameObj.gameObject.SetActive(false);
	}
	
	void EnableCoinCollider()
	{
		CoinDropColliderGameObj.gameObject.SetActive(true);
	}
}
