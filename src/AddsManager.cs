/*
 * Sets up in-app billing, Twitter, Chartboost and AdMob once, keeps the object alive across scene
 * loads, and shows ads until the stored RemoveAdds value reads "Done". Awake does the one-time
 * setup and loads a bottom banner and an interstitial. Update then re-shows the banner on a
 * 30-second cycle driven by a coroutine. The public methods show interstitials or hide the banner.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class AddsManager : MonoBehaviour {

	/// <summary>
	/// Static, so it outlives scene loads: once the first instance has initialized, later instances
	/// skip the whole setup block in Awake.
	/// </summary>
	public static bool IsAlreadyDone = false;//used when loading level it make one instance
	/// <summary>
	/// False means Update should show the banner now; the coroutine resets it to false 30 seconds
	/// after each show.
	/// </summary>
	bool IsDisplayAdds = false;
	private BannerView bannerView;//admob variable
	private InterstitialAd interstitial;//admob variable


	void Awake(){
		// Once the purchase flag is stored as "Done", nothing is initialized here and bannerView
		// stays null.
		if (PlayerPrefs.GetString("RemoveAdds") == "Done"){
			return;
		}
		if (!IsAlreadyDone){
			//in app
			GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
			GoogleIAB.queryInventory(new string[]{"com.prisalio.fishdozer.inapp2", "com.prisalio.fishdozer.inapp6", "com.prisalio.fishdozer.inapp7", "com.prisalio.fishdozer.inapp8", "om.prisalio.fishdozer.inapp9"});
			DontDestroyOnLoad(gameObject);
			IsAlreadyDone = true;
			
			//twitter
			TwitterCombo.init( "YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET" );

			//chartboost
			Chartboost.init("YOUR_CHARTBOOST_APP_ID_1", "YOUR_CHARTBOOST_APP_SIGNATURE_1", "YOUR_CHARTBOOST_APP_ID_2", "YOUR_CHARTBOOST_APP_SIGNATURE_2", true);
			Chartboost.cacheMoreApps();
			Chartboost.cacheInterstitial("default");
			
			//ads from admob
			RequestBanner();
			RequestInterstitial();
			bannerView.Show();
		}
	}
	void Update(){
		if (PlayerPrefs.GetString("RemoveAdds") == "Done"){
			return;
		}
		if (!IsDisplayAdds){
			bannerView.Show();
			IsDisplayAdds = true;
			// Example: the banner is shown at t=0 and the flag resets at t=30, so the next Update
			// shows the banner again.
			StartCoroutine(CallBannerViewAfter30Sec());
		}
	}
	IEnumerator CallBannerViewAfter30Sec(){
		yield return new WaitForSeconds(30f);
		IsDisplayAdds = false;
	}

	// admob - basic functions
	public void HideAllAds(){
		bannerView.Hide();
		// Stopping the coroutine leaves IsDisplayAdds true, so Update no longer re-shows the
		// banner on this instance.
		StopAllCoroutines();
	}
	public void ShowCBInterstial(){
		if (PlayerPrefs.GetString("RemoveAdds") == "Done"){
			return;
		}
		Chartboost.showInterstitial("default");
	}
	public void ShowAdmobInterstial(){
		if (PlayerPrefs.GetString("RemoveAdds") == "Done"){
			return;
		}
		interstitial.Show();
		// The interstitial just shown is replaced by a newly requested one, so the next call shows
		// a fresh ad.
		RequestInterstitial();
	}

	// admob - request fuctions
	private void RequestBanner(){
		string adUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
		
		// Initialize a banner ad.
		this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		
		AdRequest request = createAdRequest();
		
		// Load the banner with the request.
		this.bannerView.LoadAd(request);
	}
	
	private void RequestInterstitial(){
		string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
		
		// Create an interstitial.
		this.interstitial = new InterstitialAd(adUnitId);
		
		AdRequest request = createAdRequest();
		
		// Load the interstitial with the request.
		this.interstitial.LoadAd(request);
	}
	/// <summary>
	/// The banner and the interstitial both use this builder. It registers test devices, a keyword,
	/// demographic targeting and one extra parameter.
	/// </summary>
	AdRequest createAdRequest(){
		return new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")				// Simulator.
				.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")  // My test device.
					.AddKeyword("game")
				
					// Demographic data.
					.SetGender(Gender.Female)
					.SetBirthday(new System.DateTime(1985, 1, 1))
						.TagForChildDirectedTreatment(false)
					
					// Extra parameters.
						.AddExtra("color_bg", "9B30FF")
						.Build();
	}
}
