/*
 * Pays out when an object enters this trigger. An object with a GiftModel earns 3 to 9 coins, and
 * one whose name contains Coin earns one coin. Both kinds are destroyed and start an award
 * animation.
 */
using UnityEngine;

public class CoinCollectCollisionController : MonoBehaviour {
	void OnTriggerEnter(Collider collision){
		GiftModel giftModel = collision.gameObject.GetComponent<GiftModel>();
		if (giftModel != null){
			//gift
			Destroy(collision.gameObject);
			// Next(3,10) excludes 10, so the reward is 3 to 9 coins.
			System.Random randomValue = new System.Random();
			Util.GetGameSceneController().UserCoins += randomValue.Next(3,10);
			Util.GetGameSceneController().userCoinsLabel.text = string.Empty + Util.GetGameSceneController().UserCoins;
			Resources.UnloadUnusedAssets();
			Util.GetGameSceneController().PlayAwardAnimation("Gift Awarded");
		}
		if (collision.gameObject.name.Contains("Coin") == true){
			//coin
			GameSceneController gs = Util.GetGameSceneController();
			gs.UserCoins++;
			gs.userCoinsLabel.text = string.Empty + gs.UserCoins;

			gs.OnCoinCollectCollision(collision);
			Destroy(collision.gameObject);
			gs.PlayAwardAnimation("Coins Awarded");
		}
	}	
}
