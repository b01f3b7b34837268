/*
 * Drives the game through the GameTest harness with one fact for each job. Each test clicks,
 * presses and waits, then checks scene names, label text, PlayerPrefs values, the scene
 * controller's coin count and the lines that the ad, store and sign-in code print. Calling Start a
 * second time inside a test relaunches the game on the same prefs file, which is how a test checks
 * what is kept between runs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void StartSetsAdsUpOnceAndTheMenuOpensTheSceneChoice()
	{
		Assert.Equal("SceneMainMenu", Application.loadedLevelName);
		Do("click Play");
		Assert.NotNull(GameObject.Find("Lawa"));
		Assert.Null(GameObject.Find("Play"));
		// The route passes the menu and the scene choice more than once. Even so, the store set-up
		// must be printed only once and only one AdsManager(Clone) may be alive, while exactly two
		// interstitials are expected on the way.
		Do("click Home", "click MoreGames", "click Play", "click Lawa", "click GoHome", "wait 1");
		var said = TakeOutput();
		Assert.Single(Regex.Matches(said, "Store: set up"));
		Assert.Equal(2, Regex.Matches(said, "Chartboost: interstitial shown").Count);
		Assert.Contains("Chartboost: more apps shown", said);
		Assert.Contains("AdMob: banner shown", said);
		Assert.Single(Engine.Live(), g => g.name == "AdsManager(Clone)");
		Assert.NotNull(GameObject.Find("Play"));
	}

	[Fact]
	public void RemovingAdsTakes1000CoinsAndALaterStartSetsNoAdsUp()
	{
		// Exactly the price is given, so the balance after the click must be 0.
		PlayerPrefs.SetInt("Coins", 1000);
		TakeOutput();
		Do("click RemoveAds");
		Assert.Equal("Ads removed.", Label("Error"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
		Assert.Contains("AdMob: banner hidden", TakeOutput());
		// A relaunch on the same prefs file, followed by 31 seconds that cover a full 30-second
		// banner period. No AdMob, Chartboost or Store line means the removal was saved.
		Start();
		Do("click Play", "wait 31");
		var said = TakeOutput();
		Assert.DoesNotContain("AdMob", said);
		Assert.DoesNotContain("Chartboost", said);
		Assert.DoesNotContain("Store", said);
	}

	[Fact]
	public void TheBannerComesBackEvery30SecondsUntilAdsAreRemoved()
	{
		EnterLawa();
		TakeOutput();
		// With the 0.5 seconds of EnterLawa, 29.5 seconds gives no banner and 31.5 gives one,
		// which brackets the 30-second mark.
		Do("wait 29");
		Assert.DoesNotContain("banner shown", TakeOutput());
		Do("wait 2");
		Assert.Contains("banner shown", TakeOutput());
		PlayerPrefs.SetInt("Coins", 1000);
		// 61 seconds spans two banner periods after the removal, and neither may show the banner.
		Do("click GoHome", "click RemoveAds", "wait 61");
		Assert.DoesNotContain("banner shown", TakeOutput());
	}

	[Fact]
	public void EnteringAGameShowsTheStoredCoinsLevelAndRefillTime()
	{
		PlayerPrefs.SetInt("Coins", 77);
		// The label counts down what is left. With 5 seconds stored and about 1.1 seconds spent in
		// the scene, level 3 expects 00 : 20.
		PlayerPrefs.SetFloat("timeForCoinsRenew", 5);
		EnterLawa(3);
		Do("wait 0.6");
		Assert.Equal("SceneLawa", Application.loadedLevelName);
		Assert.Equal("77", Label("UserCoinsLabelRight"));
		Assert.Equal("3", Label("LevelLabel"));
		Assert.Equal("00 : 20", Label("RenewTimeLabel"));
		Do("click GoHome", "click Play", "click Egypt");
		Assert.Equal("SceneEgypt", Application.loadedLevelName);
		Do("click GoHome", "click Play", "click Fish");
		Assert.Equal("SceneFish", Application.loadedLevelName);
		Do("click GoHome");
		Assert.Equal("SceneMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ALongPressCostsACoinAndDropsOneWhereItWasPressed()
	{
		EnterLawa();
		Do("press 320 600 0.6", "wait 1.5");
		var coin = Assert.Single(Dropped("Coin(Clone)"));
		// The starting balance is 50, as the shop test also expects, so one long press leaves 49.
		Assert.Equal(49, Scene.UserCoins);
		Assert.Equal("49", Label("UserCoinsLabelRight"));
		// x 0 matches the press at 320, the middle of the 640-pixel-wide screen that Start uses by
		// default.
		Assert.Equal(0, coin.transform.position.x, 2);
		Assert.Equal(3, coin.transform.position.z, 2);
		Assert.Equal(10.1, coin.transform.position.y, 2);
		// Circle4's red channel is expected to be 0 right after the drop and back at 1 within two
		// more seconds.
		Assert.Equal(0, GameObject.Find("Circle4").GetComponent<UISprite>().color.r);
		Do("wait 2");
		Assert.Equal(1, GameObject.Find("Circle4").GetComponent<UISprite>().color.r);
	}

	[Fact]
	public void TheCollectorPaysOneForACoinAndThreeToNineForAGift()
	{
		EnterLawa(19);
		PlayerPrefs.SetInt("GiftLot1", 1);
		Do("click SubMenu", "click GiftLotBtn", "click GiftLot1", "wait 2", "press 320 500 0.6", "wait 1.5");
		int before = Scene.UserCoins;
		// By 8 seconds after the shake only the coin has been paid for, one coin's worth. By 7
		// seconds more the gift is also paid, so the total gain of 4 to 10 is the coin's 1 plus 3
		// to 9.
		Do("click ShakeBtn", "wait 8");
		Assert.Equal(before + 1, Scene.UserCoins);
		Assert.Equal("Coins Awarded", GameObject.Find("AwardText").GetComponent<TextMesh>().text);
		Do("wait 7");
		Assert.Empty(Dropped("(Clone)"));
		Assert.InRange(Scene.UserCoins, before + 4, before + 10);
		Assert.Equal(Scene.UserCoins.ToString(), Label("UserCoinsLabelRight"));
		Assert.Equal("Gift Awarded", GameObject.Find("AwardText").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void ThreeSecondsAfterTheLevelsCoinsTheLevelRises()
	{
		EnterLawa(19);
		DropCoins(10);
		// Ten dropped coins collected one each is the target. The level-up must not come before
		// this target is reached, which RunUntil waits for for up to 30 seconds.
		int target = Scene.UserCoins + 10;
		Do("click ShakeBtn");
		RunUntil(() => Scene.UserCoins == target, 30);
		Assert.Equal(target, Scene.UserCoins);
		var label = GameObject.Find("LevelUpLabel").transform;
		var labelAt = label.localPosition;
		// The level is still 19 at 2.9 seconds and is 20 at 3.1 seconds, which pins the level-up
		// to about 3 seconds after the last coin.
		Do("wait 2.9");
		Assert.Equal("19", Label("LevelLabel"));
		Do("wait 0.2");
		Assert.Equal("20", Label("LevelLabel"));
		Assert.Equal(20, PlayerPrefs.GetInt("Level"));
		Assert.Equal(59, Scene.TotalTimeReniewCoins);
		Assert.NotNull(GameObject.Find("LevelUpParticle(Clone)"));
		// The level-up label is shaken away from its place and must be back exactly where it began
		// one second later.
		Assert.NotEqual(labelAt, label.localPosition);
		Do("wait 1");
		Assert.Equal(labelAt, label.localPosition);
	}

	[Fact]
	public void ACoinComesBackEachRefillPeriodAndTheTimeIsKept()
	{
		EnterLawa();
		Do("wait 20.6");
		Assert.Equal(50, Scene.UserCoins);
		Assert.Equal("00 : 01", Label("RenewTimeLabel"));
		Do("wait 1");
		Assert.Equal(51, Scene.UserCoins);
		Do("wait 5");
		Assert.Equal(5, PlayerPrefs.GetFloat("timeForCoinsRenew"));
		Start();
		Do("click Play", "click Lawa", "wait 1");
		Assert.Equal("00 : 16", Label("RenewTimeLabel"));
	}

	[Fact]
	public void GiftsFallAtTheDropSpotsInTurnAfterTheCollectedCoins()
	{
		EnterLawa(19);
		DropCoins(19);
		// Nineteen coins and a shake leave one gift at x -2. Dropping a lot gift next puts it near
		// x 0, the following drop spot.
		Do("click ShakeBtn", "wait 16");
		var gift = Assert.Single(Dropped("_gift(Clone)"));
		Assert.Equal(-2, gift.transform.position.x, 2);
		Assert.Equal(10.5, gift.transform.position.y, 2);
		PlayerPrefs.SetInt("GiftLot2", 1);
		Do("click SubMenu", "click GiftLotBtn", "click GiftLot2");
		Assert.Single(Children("ParticleDrop1"));
		Do("wait 2");
		Assert.Contains(Dropped("Egg_gift(Clone)"), g => System.Math.Abs(g.transform.position.x) < 0.01f);
	}

	[Fact]
	public void ALandingGiftPushesNearbyCoinsAway()
	{
		EnterLawa(19);
		Do("press 320 600 0.6", "wait 1.5");
		var coin = Dropped("Coin(Clone)")[0].GetComponent<Rigidbody>();
		PlayerPrefs.SetInt("GiftLot1", 1);
		Do("click SubMenu", "click GiftLotBtn", "click GiftLot1", "wait 1");
		// The coin is expected to move sideways with more than 0.1 x velocity after the gift
		// lands.
		Assert.True(coin.velocity.x > 0.1f);
	}

	[Fact]
	public void ACoinFallingOffASideIsRemovedAndPaysNothing()
	{
		EnterLawa();
		// A press at 620, near the right edge, drops a coin that falls off. The coin is still paid
		// for (49 left) and not refunded.
		Do("press 620 600 0.6", "wait 2");
		Assert.Empty(Dropped("Coin(Clone)"));
		Assert.Equal(49, Scene.UserCoins);
	}

	[Fact]
	public void AGiftLotDropsItsGiftAndCountsDown()
	{
		EnterLawa();
		PlayerPrefs.SetInt("GiftLot1", 2);
		Do("click SubMenu", "click GiftLotBtn");
		Assert.Equal("2", GameObject.Find("GiftLot1").transform.FindChild("LabelCount").GetComponent<UILabel>().text);
		Do("click GiftLot1", "wait 1");
		// Using a lot takes one gift from its stored count of 2 and closes the sub menu.
		Assert.Equal(1, PlayerPrefs.GetInt("GiftLot1"));
		Assert.Single(Dropped("cutedragon_gift(Clone)"));
		Assert.Null(GameObject.Find("SubMenuPanel"));
	}

	[Fact]
	public void TheShopAsksTheStoreAndCreditsNothingUnpaid()
	{
		EnterLawa();
		PlayerPrefs.SetInt("GiftLot1", 1);
		TakeOutput();
		Do("click SubMenu", "click CoinShopBtn", "click Coin1", "click GiftShopBtn", "click Gift1");
		var said = TakeOutput();
		Assert.Contains("Store: purchase of " + Constants.Coin_1 + " unpaid", said);
		Assert.Contains("Store: purchase of " + Constants.Gift_1 + " unpaid", said);
		// Unpaid purchases change neither the balance of 50 nor the lot count of 1.
		Assert.Equal(50, Scene.UserCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("GiftLot1"));
		Do("click Cross");
		Assert.Null(GameObject.Find("SubMenuPanel"));
	}

	[Fact]
	public void AShakePushesTheCoinsForwardPausesTheirNudgeAndRestsTheButton()
	{
		EnterLawa(19);
		Do("press 320 600 0.6", "wait 1.5", "click ShakeBtn");
		var coin = Dropped("Coin(Clone)")[0];
		// Negative z velocity is what the test takes as forward.
		Assert.True(coin.rigidbody.velocity.z < 0);
		// For 50 frames after the shake the coin's height must not change at all, while one second
		// later it must vary again.
		var heights = Enumerable.Range(0, 50).Select(i => { Engine.Frame(); return coin.transform.position.y; }).ToList();
		Assert.Single(heights.Distinct());
		// A second click during the rest gives a line containing "did not get through" instead of
		// a second shake.
		Assert.Contains("did not get through", Capture("click ShakeBtn"));
		Assert.NotEqual(string.Empty, Label("ShakeTimer"));
		Do("wait 1");
		heights = Enumerable.Range(0, 8).Select(i => { Engine.Frame(); return coin.transform.position.y; }).ToList();
		Assert.True(heights.Distinct().Count() > 1);
		// After 200 seconds the timer label is gone and the button's collider is enabled again.
		Do("wait 200");
		Assert.Null(GameObject.Find("ShakeTimer"));
		Assert.True(GameObject.Find("ShakeBtn").GetComponent<BoxCollider>().enabled);
	}

	/// <summary>
	/// Discards earlier output so that the returned text is only what the one command printed.
	/// </summary>
	string Capture(string command)
	{
		TakeOutput();
		Do(command);
		return TakeOutput();
	}

	[Fact]
	public void AFirstFacebookShareSignsInPostsAndPays4Coins()
	{
		EnterLawa();
		var said = Capture("click FacebookShareBtn");
		Assert.Contains("Sign-in: accepted", said);
		Assert.Contains("Facebook: posted", said);
		Assert.Equal(54, Scene.UserCoins);
		Assert.Equal("4 Coins rewarded. Thank you for playing:)", Label("Wait"));
		// UICamera.Click reports whether the click went through: the tweet button is expected to
		// accept it and the invite button to refuse it.
		Assert.True(UICamera.Click(GameObject.Find("TweetBtn")));
		Assert.False(UICamera.Click(GameObject.Find("FacebookInviteBtn")));
		Engine.Frame();
		// 54 plus the 4 coins for the tweet, paid one frame later.
		Assert.Equal(58, Scene.UserCoins);
		Do("wait 2.1");
		Assert.Equal(string.Empty, Label("Wait"));
	}

	[Fact]
	public void EachResumeCountsAPlay()
	{
		EnterLawa();
		// A pause alone counts nothing. Each later resume adds one, so two resumes give 2.
		Do("pause");
		Assert.Equal(0, DataStorageHandler.GetNoOfTimesPlayed());
		Do("resume", "pause", "resume");
		Assert.Equal(2, DataStorageHandler.GetNoOfTimesPlayed());
	}

	[Fact]
	public void ThePusherMovesBackAndForth()
	{
		EnterLawa();
		var pusher = GameObject.Find("Pusher").transform;
		var z = Enumerable.Range(0, 150).Select(i => { Engine.Frame(); return pusher.position.z; }).ToList();
		// Over 150 frames the pusher's z should span about 5 units, with its peak inside the
		// sample so that it turns back rather than only rising.
		Assert.InRange(z.Max() - z.Min(), 4.9f, 5.3f);
		int top = z.IndexOf(z.Max());
		Assert.True(top > 0 && top < 149 && z[top + 1] < z[top] && z[top - 1] < z[top]);
	}

	[Fact]
	public void TheScreenAndCamerasAreFitted()
	{
		Start(768, 1024);
		EnterLawa();
		// 1.125 is this screen's aspect, 768/1024 = 0.75, divided by the default 640/960 ≈ 0.667.
		Assert.Equal(1.125f, GameObject.Find("UI Root").transform.localScale.x, 3);
		Assert.Equal(1, GameObject.Find("Camera").camera.aspect);
		var viewport = GameObject.Find("ViewportCamera").camera;
		Assert.Equal(new[] { 5 / 18f, 1 / 3f, 4 / 9f, 5 / 12f }, new[] { viewport.rect.x, viewport.rect.y, viewport.rect.width, viewport.rect.height }, (a, b) => System.Math.Abs(a - b) < 0.001f);
		Assert.Equal(5 / 12f, viewport.orthographicSize, 3);
	}

	[Fact]
	public void CoinsAndGiftsPlayTheirSoundsWhenTheyAppear()
	{
		EnterLawa();
		var sound = Util.soundHandler;
		sound.PlayCoinDropSound();
		Assert.Equal("coinDrop", sound.GetComponent<AudioSource>().clip.name);
		Assert.True(sound.GetComponent<AudioSource>().isPlaying);
		Do("press 320 600 0.6");
		var coin = Dropped("Coin(Clone)")[0].GetComponent<AudioSource>();
		// The coin's sound must not start at once but within half a second.
		Assert.False(coin.isPlaying);
		Do("wait 0.5");
		Assert.True(coin.isPlaying);
	}

	[Fact]
	public void StorageOutlastsARestart()
	{
		EnterLawa(4);
		// The final resume is counted as one play, and the relaunch must keep it along with the
		// balance, level and gift lot.
		Do("press 320 600 0.6", "click SubMenu", "click GiftLotBtn", "resume");
		int lot = PlayerPrefs.GetInt("GiftLot3");
		Start();
		Do("click Play", "click Lawa");
		Assert.Equal("49", Label("UserCoinsLabelRight"));
		Assert.Equal("4", Label("LevelLabel"));
		Assert.Equal(lot, DataStorageHandler.GetGiftInLot("GiftLot3"));
		Assert.Equal(1, DataStorageHandler.GetNoOfTimesPlayed());
	}
}
