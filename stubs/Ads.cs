// Plain stand-ins for the ad services (AdMob's GoogleMobileAds.Api and Chartboost): no ad is
// fetched or shown; each call is written on standard output.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }
	public enum Gender { Unknown, Male, Female }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public Builder AddKeyword(string keyword) => this;
			public Builder SetGender(Gender gender) => this;
			public Builder SetBirthday(DateTime birthday) => this;
			public Builder TagForChildDirectedTreatment(bool tag) => this;
			public Builder AddExtra(string key, string value) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position) { }
		public void LoadAd(AdRequest request) => Console.WriteLine("AdMob: banner loaded");
		public void Show() => Console.WriteLine("AdMob: banner shown");
		public void Hide() => Console.WriteLine("AdMob: banner hidden");
	}

	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) => Console.WriteLine("AdMob: interstitial loaded");
		public void Show() => Console.WriteLine("AdMob: interstitial shown");
	}
}

public static class Chartboost
{
	public static void init(string appId1, string signature1, string appId2, string signature2, bool shouldRequestInterstitials) => Console.WriteLine("Chartboost: set up");
	public static void cacheMoreApps() => Console.WriteLine("Chartboost: more apps cached");
	public static void cacheInterstitial(string location) => Console.WriteLine("Chartboost: interstitial cached");
	public static void showInterstitial(string location) => Console.WriteLine("Chartboost: interstitial shown");
	public static void showMoreApps() => Console.WriteLine("Chartboost: more apps shown");
}
