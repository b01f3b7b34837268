using UnityEngine;

public class Constants {

	/// <summary>
	/// Member names, via ToString, are the PlayerPrefs keys. Renaming a member loses saved values.
	/// </summary>
	public enum StorageKey{
		Coins,
		Level,
		timeForCoinsRenew
	};
	public enum GiftTypes{
		Egg,
		FiryDragon,
		cutedragon,
		thordragon,
		goldbar,
		None
	}

	/// <summary>
	/// Starting coins, written on the first GetCoins.
	/// </summary>
	public const int defaultCoins = 50;
	public const int defaultLevel = 1;
	public const float defaultTimeForCoinReniew = 0f;
	/// <summary>
	/// Exclusive upper bound for a lot's first random fill, so lots start with 1 to 4 gifts.
	/// </summary>
	public const int defaultMaxGiftsInLot = 5;
	public const float MaxReniewTime = 59;
	public static bool IsAlreadyClicked = false;
	public static Vector3 COIN_LOCAL_ROTATION = new Vector3(270.0f, 7.5f, 0.0f);
	public const float COIN_DROP_MASS = 100;
	public const float COIN_STABLE_MASS = 100;

	public const string GIFT_EGG_SUFF = "_Egg_gifts";
	public const string GIFT_EGG_PREF = "E";

	public const string GIFT_FIRY_Dragon_SUFF = "_FiryDragon_gift";
	public const string GIFT_FIRY_Dragon_PREF = "F";

	public const string GIFT_CUTE_Dragon_SUFF = "_cutedragon_gift";
	public const string GIFT_CUTE_Dragon_PREF = "M";

	public const string GIFT_THOR_Dragon_SUFF = "_thordragon_gift";
	public const string GIFT_THOR_Dragon_PREF = "T";

	public const string GIFT_THOR_GOLDBAR = "goldbar_gift";

	//GiftLot
	/// <summary>
	/// GiftLot1 to GiftLot5 must equal the lot objects' names. ButtonClickHandler switches on them,
	/// and they are also the PlayerPrefs keys for lot counts.
	/// </summary>
	public const string GiftLot1 = "GiftLot1";
	public const string GiftLot2 = "GiftLot2";
	public const string GiftLot3 = "GiftLot3";
	public const string GiftLot4 = "GiftLot4";
	public const string GiftLot5 = "GiftLot5";

	//BUY
	/// <summary>
	/// Gift_1 to Coin_4 are store product IDs. AddsManager queries the same strings.
	/// </summary>
	public const string Gift_1 = "com.prisalio.fishdozer.inapp2";
	public const string Coin_1 = "com.prisalio.fishdozer.inapp6";
	public const string Coin_2 = "com.prisalio.fishdozer.inapp7";
	public const string Coin_3 = "com.prisalio.fishdozer.inapp8";
	public const string Coin_4 = "om.prisalio.fishdozer.inapp9";
}
