/*
 * Handles the shake button. A click suspends CoinHandler for two seconds, plays an iTween event
 * and pushes every child of the coins panel toward negative z. It then disables the button for a
 * random cooldown while a label counts down. A per-second repeating call updates the label and
 * re-enables the button when the time runs out.
 */
using UnityEngine;

public class ShakeButtonClickHandler : MonoBehaviour {

	public iTweenEvent itweenEvent;
	public GameObject coinsPanel;
	private int totalTime;
	private int currTime;
	public UILabel shakeTimer;
	
	#region Pri_
	void DropCoinsOnEdge()
	{
		int noOfCoins=coinsPanel.transform.GetChildCount();
		for(int i=0; i < noOfCoins; i++)
		{
			coinsPanel.transform.GetChild(i).rigidbody.AddForce(new Vector3(0,0,-30000f));
		}
	}
	#endregion Pri_
	
	#region Unity_Function
	void EnableCoinHandler()
	{
		CoinHandler.isEnabled=true;
	}
	void OnClick()
	{
		CoinHandler.isEnabled=false;
		Invoke("EnableCoinHandler",2f);
		itweenEvent.Play();
		DropCoinsOnEdge();
		DisableButton();
	}

	void DisableButton()
	{
		gameObject.transform.GetComponent<BoxCollider>().enabled=false;
		System.Random random=new System.Random();
		// The upper bound is exclusive, so the cooldown runs from 50 to 199 seconds.
		int seconds=random.Next(50,200);
		totalTime=seconds;
		shakeTimer.gameObject.SetActive(true);
		SetAlpha(false);
		// Any countdown already running is cancelled before the new one starts.
		CancelInvoke("IncrementTime");
		InvokeRepeating("IncrementTime",0,1);
		Invoke("EnableButton",seconds);
	}
	
	void IncrementTime()
	{
		currTime++;
		shakeTimer.text=""+(totalTime-currTime);
		// With totalTime 60, the immediate first tick shows 59. The sixtieth tick shows 0,
		// re-enables the button and stops the ticks, and the separate EnableButton Invoke also
		// fires around then.
		if(currTime == totalTime)
		{
			currTime=0;
			EnableButton();
			CancelInvoke("IncrementTime");
		}
	}
	
	void EnableButton()
	{
		gameObject.transform.GetComponent<BoxCollider>().enabled=true;
		shakeTimer.gameObject.SetActive(false);
		SetAlpha(true);
	}

	void SetAlpha(bool enable)
	{
		if(enable)
		{
		  this.gameObject.GetComponentInChildren<UISlicedSprite>().color=new Color(1,1,1,0.8f);
		}
		else
		{
		  // The grey tint marks the cooldown, and both states keep the same 0.8 alpha.
		  this.gameObject.GetComponentInChildren<UISlicedSprite>().color=new Color(80f/256f,76f/256f,76f/256f,0.8f);
		}	
	}
	#endregion
}
