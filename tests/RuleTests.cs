/*
 * These xUnit tests drive the game through GameTest helpers such as EnterLawa and Do, whose
 * scripted steps include click, press, wait and decline. They then check Scene fields, PlayerPrefs
 * keys, label text and dropped clones. Tests set up their own coins, gift lots and purchase flag
 * before acting.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules and error paths that the jobs rest on, related cases together.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void CoinsStayAtOrAbove0AndTheRefillPeriodAndLevelCoinsHaveTheirCaps()
	{
		EnterLawa(25);
		// A negative value must clamp to 0; the refill period stays 59 before and after level-ups.
		Scene.UserCoins = -3;
		Assert.Equal(0, Scene.UserCoins);
		Assert.Equal(59, Scene.TotalTimeReniewCoins);
		// totalLevelCoins is private, so it is read by reflection; four level-ups must leave it at
		// its cap of 30.
		var levelCoins = typeof(GameSceneController).GetField("totalLevelCoins", BindingFlags.Instance | BindingFlags.NonPublic);
		for (int i = 0; i < 4; i++) Scene.SendMessage("ShowLevelUpAnimation");
		Assert.Equal(30, levelCoins.GetValue(Scene));
		Assert.Equal(59, Scene.TotalTimeReniewCoins);
	}

	[Fact]
	public void AFirstLotCountIs1To4AndStaysAndAnEmptyLotDropsNothing()
	{
		// The first read picks a count from 1 to 4, and a second read must return the same count,
		// so it is kept.
		int first = DataStorageHandler.GetGiftInLot("GiftLot4");
		Assert.InRange(first, 1, 4);
		Assert.Equal(first, DataStorageHandler.GetGiftInLot("GiftLot4"));
		EnterLawa();
		// With GiftLot5 at 0, opening it drops no clone, leaves the count at 0 and keeps
		// SubMenuPanel open.
		PlayerPrefs.SetInt("GiftLot5", 0);
		Do("click SubMenu", "click GiftLotBtn", "click GiftLot5", "wait 1");
		Assert.Empty(Dropped("(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("GiftLot5"));
		Assert.NotNull(GameObject.Find("SubMenuPanel"));
	}

	[Fact]
	public void RemoveAdsNeeds1000CoinsAndIsDoneOnce()
	{
		PlayerPrefs.SetInt("Coins", 999);
		Do("click RemoveAds");
		Assert.Equal("1000 Coins Required.", Label("Error"));
		Assert.Equal(999, PlayerPrefs.GetInt("Coins"));
		Do("wait 2.1");
		Assert.Equal(string.Empty, Label("Error"));
		PlayerPrefs.SetInt("Coins", 1500);
		// The first click charges 1000 of 1500, leaving 500; the second shows the already-removed
		// message without charging.
		Do("click RemoveAds", "click RemoveAds");
		Assert.Equal("Ads already removed.", Label("Error"));
		Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void AShortTapAMovedPressOrAPressWithNoCoinsDropsNothing()
	{
		EnterLawa();
		// The three cases are a 0.3 s tap, a held press moved 40 px over a 1 s wait, and a 0.6 s
		// press with 0 coins.
		Do("press 320 600 0.3");
		Input.mousePosition = new Vector3(320, 600, 0);
		Input.buttonHeld = true;
		Engine.Frame();
		Input.mousePosition = new Vector3(360, 600, 0);
		Do("wait 1");
		Input.buttonHeld = false;
		Engine.Frame();
		Scene.UserCoins = 0;
		Do("press 320 600 0.6", "wait 1");
		Assert.Empty(Dropped("Coin(Clone)"));
		Assert.Equal(0, Scene.UserCoins);
	}

	class TouchRecorder : TouchHandler
	{
		/// <summary>
		/// -1 is no enum value, so it marks that no touch has ended yet.
		/// </summary>
		public ScreenTouchType ended = (ScreenTouchType)(-1);
		/// <summary>
		/// With a 0.5 s threshold, a 0.6 s press ends as TouchLong and a 0.3 s press as
		/// TouchNormal.
		/// </summary>
		public TouchRecorder() { touchLongTriggTime = 0.5f; }
		protected override void OnTouchStart(Vector3 tapPosition, ScreenTouchType touchType) { }
		protected override void OnTouchMoved(Vector3 tapPosition, Vector3 deltaMove, float duration, ScreenTouchType touchType) { }
		protected override void OnTouchEnd(Vector3 tapPosition, float duration, ScreenTouchType touchType) => ended = touchType;
	}

	[Fact]
	public void ATouchEndsWithTheTypeItHadAndTheNextStartsNormal()
	{
		var touch = new GameObject("Touch").AddComponent<TouchRecorder>();
		Do("press 10 10 0.6");
		Assert.Equal(TouchHandler.ScreenTouchType.TouchLong, touch.ended);
		Do("press 10 10 0.3");
		Assert.Equal(TouchHandler.ScreenTouchType.TouchNormal, touch.ended);
	}

	[Fact]
	public void AfterFourQuickDropsTheDropAreaRestsUntilTheCountdownEnds()
	{
		EnterLawa();
		DropCoins(3);
		// This fourth press starts a countdown shown as 5; the next press drops no coin, and only
		// after it ends does a press drop again.
		Do("press 320 600 0.6");
		Assert.Equal("5", Label("TimeLeftLabel"));
		Do("press 320 600 0.6", "wait 0.3");
		Assert.Equal(4, Dropped("Coin(Clone)").Count);
		Assert.Equal("4", Label("TimeLeftLabel"));
		Do("wait 3");
		Assert.Null(GameObject.Find("TimeLeftLabel"));
		Do("press 320 600 0.6");
		Assert.Equal(5, Dropped("Coin(Clone)").Count);
	}

	[Fact]
	public void APaidPurchaseCredits100CoinsForCoin1And5GiftsForGift1()
	{
		EnterLawa();
		// With purchases paying, Coin1 raises 50 coins to 150, and Gift1 raises GiftLot1 from 2 to
		// 7 without touching coins.
		GoogleIAB.paysForTests = true;
		PlayerPrefs.SetInt("GiftLot1", 2);
		Do("click SubMenu", "click CoinShopBtn", "click Coin1");
		Assert.Equal(150, Scene.UserCoins);
		Assert.Equal("150", Label("UserCoinsLabelRight"));
		Do("click Cross", "click SubMenu", "click GiftShopBtn", "click Gift1");
		Assert.Equal(7, PlayerPrefs.GetInt("GiftLot1"));
		Assert.Equal(150, Scene.UserCoins);
	}

	[Fact]
	public void ADeclinedSignInSaysSoAndLetsClicksThroughAgain()
	{
		EnterLawa();
		Do("decline", "click TweetBtn");
		Assert.Equal("Twitter login failed.Please try again.", Label("Wait"));
		// Click returning true shows a failed sign-in leaves input open.
		Assert.True(UICamera.Click(GameObject.Find("SubMenu")));
		Do("decline", "click FacebookInviteBtn");
		Assert.Equal("Facebook login failed.", Label("Wait"));
		Assert.Equal(50, Scene.UserCoins);
	}

	[Fact]
	public void TimeLeftIsShownAsMinutesAndSeconds()
	{
		// Seconds left are the second argument minus the first: 75 - 10 = 65 gives "01 : 05".
		Assert.Equal("01 : 05", Util.GetTimeLeftInString(10, 75));
		Assert.Equal("00 : 59", Util.GetTimeLeftInString(0, 59));
		Assert.Equal("00 : 00", Util.GetTimeLeftInString(22, 22));
	}
}
