/*
 * Shares a screenshot to Twitter or Facebook, or sends Facebook invites, logging in first when
 * needed and paying coins after a share. The share paths turn off UI input through SetTouch, wait
 * for login callbacks when there is no session, then capture the screen in a coroutine and post
 * it. ButtonClickedName carries the Facebook request across the login round trip. The Wait label
 * shows progress and results, and HideWaitMessage clears it two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookController : MonoBehaviour {
	public GameObject Wait;
	private string ButtonClickedName = string.Empty;//variable to know which button is clicked 
	
	/// <summary>
	/// Login handlers are attached only while enabled. OnDisable removes the same handlers, so a
	/// disabled object gets no Twitter or Facebook callbacks.
	/// </summary>
	private void OnEnable() {
		TwitterManager.loginSucceededEvent += loginSucceeded;
		TwitterManager.loginFailedEvent += loginFailed;
		FacebookManager.loginCompletedEvent += LoginCallback;
	}
	
	private void OnDisable() {
		TwitterManager.loginSucceededEvent -= loginSucceeded;
		TwitterManager.loginFailedEvent -= loginFailed;
		FacebookManager.loginCompletedEvent -= LoginCallback;
	}
	
	private void SetTouch(bool touch){
		if (touch == true){
			// Mask 1 lets the camera deliver UI events to objects on layer 0, while mask 0 blocks
			// all of them until a callback turns touch back on.
			GameObject.Find("MainCamera1").GetComponent<UICamera>().eventReceiverMask = 1;
		}else{
			GameObject.Find("MainCamera1").GetComponent<UICamera>().eventReceiverMask = 0;
		}
	}
	
	//twitter
	private void TweetIt(){
		SetTouch(false);
		// Touch stays off on both branches; loginFailed or the upload callback turns it back on.
		if( TwitterCombo.isLoggedIn() )
			TweetAboutGame();
		else{
			Wait.gameObject.GetComponent<UILabel>().text = "Please Wait...";
			TwitterCombo.showLoginDialog();
		}
	}

	//twitter
	private void loginSucceeded( string username ){
		Debug.Log("Successfully logged in to Twitter: " + username);
		
		TweetAboutGame();
	}
	
	//twitter
	private void loginFailed( string error ){
		SetTouch(true);
		Wait.gameObject.GetComponent<UILabel>().text = "Twitter login failed.Please try again.";
		StartCoroutine(HideWaitMessage());
		Debug.Log("Twitter login failed: " + error);
	}
	
	//twitter
	private void TweetAboutGame(){
		Wait.gameObject.GetComponent<UILabel>().text = string.Empty;
		StartCoroutine(UploadScreenshot(true));
	}
	
	// facebook
	private void ShareOnFB()
	{
		// Remembered so that LoginCallback can resume the right action once login completes.
		ButtonClickedName = "Share";
		if( FacebookCombo.isSessionValid() )
			Share();
		else
			CallFBInit();
		
	}
	
	//facebook
	private void InviteOnFB()
	{
		ButtonClickedName = "Invite";
		if( FacebookCombo.isSessionValid() )
			InviteFriendsOnFB();
		else
			CallFBInit();
	}

	// facebook
	private void InviteFriendsOnFB(){
		ButtonClickedName = string.Empty;
		string title = "Invite your friends to play it";
		string msgToSend = "Join me in playing Dozer Pack. Its amazing 3D game. Available on both Play Store & iTunes";
		FacebookCombo.showDialog("apprequests", new Dictionary<string, string>() { {"message", msgToSend},{ "title", title } });
	}
	
	//facebook
	private void CallFBInit(){
		FacebookCombo.init();
		string[] readPermissions = { "email" };
		FacebookCombo.loginWithReadPermissions( readPermissions );
	}

	//facebook
	public void LoginCallback (bool result){
		if (result){
			if (ButtonClickedName == "Invite"){
				InviteFriendsOnFB();
			}else if (ButtonClickedName == "Share"){
				Share();
			}
		}else{
			Wait.gameObject.GetComponent<UILabel>().text = "Facebook login failed.";
			StartCoroutine(HideWaitMessage());
		}
		// Cleared on every outcome, so a later unrelated login completion triggers nothing.
		ButtonClickedName = string.Empty;
	}
	
	//facebook
	private void Share()
	{
		SetTouch(false);
		ButtonClickedName = string.Empty;
		Wait.gameObject.GetComponent<UILabel>().text = string.Empty;
		StartCoroutine(UploadScreenshot(false));
	}
	
	//facebook
	private IEnumerator UploadScreenshot(bool isTwitter){
		// Pixels can only be read after the frame has finished rendering, otherwise the capture
		// can be incomplete.
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width;
		int height = Screen.height;
		
		var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		byte[] screenshot = tex.EncodeToPNG();
		// The PNG bytes are already encoded, so the texture can be freed before posting.
		Destroy(tex);

		Wait.gameObject.GetComponent<UILabel>().text = "Please wait....";

		string message = "I am plyaing #DozerPack, try it now on your device. It is a #amazing #3D game.";
		if (isTwitter){
			TwitterCombo.postStatusUpdate(message, screenshot);
			// The Twitter branch does not wait for the post result; it calls the callback at once
			// with no error, so the coin reward follows immediately.
			UploadScreenshotCallback(string.Empty, null);
		}else{
			Facebook.instance.postImage(screenshot, message, UploadScreenshotCallback);
		}
	}

	//facebook
	private void UploadScreenshotCallback(string error, object result)
	{
		SetTouch(true);
		// A failed post pays nothing; every other completed share pays 4 coins.
		if (!string.IsNullOrEmpty(error)){
			Wait.gameObject.GetComponent<UILabel>().text = "Facebook share failed.Please try again.";
			StartCoroutine(HideWaitMessage());
			return;
		}
		Util.GetGameSceneController().UserCoins += 4;
		Wait.gameObject.GetComponent<UILabel>().text = "4 Coins rewarded. Thank you for playing:)";
		// The label is found by name, so an object called UserCoinsLabelRight must exist in the
		// scene.
		GameObject.Find("UserCoinsLabelRight").GetComponent<UILabel>().text = Util.GetGameSceneController().UserCoins.ToString();
		StartCoroutine(HideWaitMessage());
	}

	private IEnumerator HideWaitMessage()
	{
		yield return new WaitForSeconds(2);
		Wait.gameObject.GetComponent<UILabel>().text = string.Empty;
	}
}
