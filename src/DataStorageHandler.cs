/*
 * Static wrappers over PlayerPrefs for coins, level, coin renew time, per-lot gift counts and a
 * play counter. Getters other than the play count write a default the first time a key is missing,
 * so later reads return that same stored value.
 */
using UnityEngine;

public class DataStorageHandler : MonoBehaviour {

	public static void SetCoins(int coins){
		PlayerPrefs.SetInt(Constants.StorageKey.Coins.ToString(),coins);
	}
	public static int GetCoins(){
		if (PlayerPrefs.HasKey(Constants.StorageKey.Coins.ToString()) == true){
			return PlayerPrefs.GetInt(Constants.StorageKey.Coins.ToString());
		}else{
			PlayerPrefs.SetInt(Constants.StorageKey.Coins.ToString(),Constants.defaultCoins);
			return PlayerPrefs.GetInt(Constants.StorageKey.Coins.ToString());
		}
	}

	public static void SetLevel(int level){
		PlayerPrefs.SetInt(Constants.StorageKey.Level.ToString(),level);
	}
	public static int GetLevel(){
		if (PlayerPrefs.HasKey(Constants.StorageKey.Level.ToString()) == true){
			return PlayerPrefs.GetInt(Constants.StorageKey.Level.ToString());
		}else{
			PlayerPrefs.SetInt(Constants.StorageKey.Level.ToString(),Constants.defaultLevel);
			return PlayerPrefs.GetInt(Constants.StorageKey.Level.ToString());
		}
	}

	public static void SetTimeForCoinRenew(float time){
		PlayerPrefs.SetFloat(Constants.StorageKey.timeForCoinsRenew.ToString(),time);
	}
	public static float GetTimeForCoinRenew(){
		if (PlayerPrefs.HasKey(Constants.StorageKey.timeForCoinsRenew.ToString()) == true){
			return PlayerPrefs.GetFloat(Constants.StorageKey.timeForCoinsRenew.ToString());
		}else{
			PlayerPrefs.SetFloat(Constants.StorageKey.timeForCoinsRenew.ToString(),Constants.defaultTimeForCoinReniew);
			return PlayerPrefs.GetFloat(Constants.StorageKey.timeForCoinsRenew.ToString());
		}
	}
	public static void SetGiftInLot(string giftId, int giftCount){
		// Negative counts are not stored, so a lot never goes below 0, and a caller that
		// decrements past 0 leaves the stored value as it was.
		if (giftCount >= 0){
			PlayerPrefs.SetInt(giftId, giftCount);
		}
	}
	public static int GetGiftInLot(string giftId){
		if (PlayerPrefs.HasKey(giftId) == true){
			return PlayerPrefs.GetInt(giftId);
		}else{
			System.Random randomValue = new System.Random();
			// An unseen lot is seeded with 1 to 4 gifts, because Next excludes
			// defaultMaxGiftsInLot. The result is stored, so the count stays fixed from then on.
			int giftsInLot = randomValue.Next(1,Constants.defaultMaxGiftsInLot);
			PlayerPrefs.SetInt(giftId, giftsInLot);
			return PlayerPrefs.GetInt(giftId);
		}
	}

	public static void SetNoOfTimesPlayed(int noOfTimes){
		PlayerPrefs.SetInt("NoOfTimesPlayed", noOfTimes);
	}
	public static int GetNoOfTimesPlayed(){
		if (PlayerPrefs.HasKey("NoOfTimesPlayed") == true){
			return PlayerPrefs.GetInt("NoOfTimesPlayed");
		}
		// Unlike the other getters, a missing key returns 0 without storing anything.
		return 0;
	}
}
