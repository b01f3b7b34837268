/*
 * Runs the in-app purchase popup. OnInapp records in static fields whether the item is a coin
 * pack, which gift lot or coin amount it maps to, and its product id, then asks GoogleIAB to buy
 * it. While the component is enabled it listens for purchase success. The success handler reads
 * those static fields and either adds five gifts to the stored lot or adds the coin amount to the
 * stored total and updates the game scene's label. Both completion paths re-enable the popup's
 * button colliders.
 */
using UnityEngine;
public class PopupHandler : MonoBehaviour 
{
	public static string giftPrefId=string.Empty;
	public static int coinsBuyCount;
	public static bool isCoin=false;
	public static string inAppProductId;
	public BoxCollider[] btnColliders;
	private static string status;
	
	
	void OnEnable()
	{
		// Subscription follows the enabled state, so a purchase that completes while the popup is
		// inactive does not reach these handlers.
		GoogleIAB.purchaseSucceededEvent += OnPurchaseSucceeded;
	}
	
	void OnDisable()
	{
		GoogleIAB.purchaseSucceededEvent -= OnPurchaseSucceeded;
	}
	
	/// <summary>
	/// The sku argument is not consulted. The outcome depends on the static fields set by the most
	/// recent OnInapp call.
	/// </summary>
	void OnPurchaseSucceeded(string sku)
	{
		if(isCoin)
			OnCoinsInappOnComplete();
		else
			OnGiftInappOnComplete();
	}
	
	#region Public_
	public void OnPanelShow()
	{
		this.gameObject.SetActive(true);
	}
	
	public void OnPanelHide()
	{
		this.gameObject.SetActive(false);
	}
	
	public void OnInapp(string ItemId)
	{
		// Any id containing "Coin" counts as a coin pack, including an id that no case below
		// matches.
		if(ItemId.Contains("Coin"))
		{
			isCoin=true;
		}
		else
		{
			isCoin=false;
		}
		// An unmatched id leaves the previous giftPrefId, coinsBuyCount and product id in place,
		// and the purchase request then reuses them.
		switch(ItemId)
		{
		// All gift cases share one product id and differ only in the lot and the tempCoins value.
		case "Gift1":
				giftPrefId="GiftLot1";
				inAppProductId="com.prisalio.fishdozer.inapp2";
				GoogleIAB.tempCoins = 1;
				GoogleIAB.tempSKU = "com.prisalio.fishdozer.inapp2";
			break;
		case "Gift2":
				giftPrefId="GiftLot2";
				inAppProductId="com.prisalio.fishdozer.inapp2";
				GoogleIAB.tempCoins = 2;
				GoogleIAB.tempSKU = "com.prisalio.fishdozer.inapp2";
			break;
		case "Gift3":
				giftPrefId="GiftLot3";
				inAppProductId="com.prisalio.fishdozer.inapp2";
				GoogleIAB.tempCoins = 3;
				GoogleIAB.tempSKU = "com.prisalio.fishdozer.inapp2";
			break;
		case "Gift4":
				giftPrefId="GiftLot4";
				inAppProductId="com.prisalio.fishdozer.inapp2";
				GoogleIAB.tempCoins = 4;
				GoogleIAB.tempSKU = "com.prisalio.fishdozer.inapp2";
			break;
		case "Gift5":
				giftPrefId="GiftLot5";
				inAppProductId="com.prisalio.fishdozer.inapp2";
				GoogleIAB.tempCoins = 5;
				GoogleIAB.tempSKU = "com.prisalio.fishdozer.inapp2";
			break;
		case "Coin1":
				coinsBuyCount=100;
				inAppProductId="com.prisalio.fishdozer.inapp6";
				GoogleIAB.tempSKU = "com.prisalio.fishdozer.inapp6";
				GoogleIAB.tempCoins = 100;
			break;
		case "Coin2":
				coinsBuyCount=300;
				inAppProductId="com.prisalio.fishdozer.inapp7";
				GoogleIAB.tempSKU = "com.prisalio.fishdozer.inapp7";
				GoogleIAB.tempCoins = 300;
			break;
		case "Coin3":
				coinsBuyCount=1000;
				inAppProductId="com.prisalio.fishdozer.inapp8";
				GoogleIAB.tempSKU = "com.prisalio.fishdozer.inapp8";
				GoogleIAB.tempCoins = 1000;
			break;
		case "Coin4":
				coinsBuyCount=10000;
				inAppProductId="om.prisalio.fishdozer.inapp9";
				GoogleIAB.tempSKU = "om.prisalio.fishdozer.inapp9";
				GoogleIAB.tempCoins = 10000;
			break;
		}
		
		GoogleIAB.purchaseProduct(inAppProductId);
		
	}
	
	
	public void EnableBtns(bool enableStatus)
	{
		for( int i=0; i < btnColliders.Length; i++ )
		{
			if(btnColliders[i] != null)
			{
				btnColliders[i].enabled = enableStatus;
			}
		}
	}
	
	public void OnGiftInappOnComplete()
	{
			// Each purchase adds 5 to the lot's stored count, so 3 becomes 8.
			DataStorageHandler.SetGiftInLot(giftPrefId,DataStorageHandler.GetGiftInLot(giftPrefId)+5);
		
		EnableBtns(true);
	}
	
	
	public void OnCoinsInappOnComplete()
	{
			// The new total is the stored coins plus the pack, for example 250 + 300 = 550,
			// assigned through the UserCoins setter. coinsBuyCount is then reset to 0.
			Util.GetGameSceneController().UserCoins=DataStorageHandler.GetCoins()+coinsBuyCount;
			Util.GetGameSceneController().userCoinsLabel.text=""+Util.GetGameSceneController().UserCoins;
			coinsBuyCount=0;
		
		EnableBtns(true);
	}
	#endregion Public_
	
	
}
