/*
 * Destroys any object whose name contains Coin, or else any object carrying a GiftModel, that
 * enters this trigger; gifts also cause unused assets to be unloaded.
 */
using UnityEngine;

public class CoinGarBageCollecter : MonoBehaviour {
	void OnTriggerEnter(Collider collision){
		GiftModel giftModel = collision.gameObject.GetComponent<GiftModel>();

		if (collision.gameObject.name.Contains("Coin") == true){
			Destroy(collision.gameObject);
		}
		else if (giftModel != null){
			Destroy(collision.gameObject);
			Resources.UnloadUnusedAssets();
		}
	}
}
