/*
 * Routes a UI click by the clicked object's own name. Panel buttons open their panels, the cross
 * closes the sub-menu, gift lots drop a gift, GoHome loads the main menu, and any other name goes
 * to the PopupHandler as a purchase id.
 */
using UnityEngine;

public class ButtonClickHandler : MonoBehaviour {

	public PopupHandler giftInappHanler;
	public GameObject SubMenu;
	public GameObject PanelGiftLot;
	public GameObject PanelCoinsInapp;
	public GameObject PanelGiftInapp;

	public void OnClick(){
		if (gameObject.name == "Cross"){
			GameObject.Find("SubMenuPanel").gameObject.SetActive(false);
			OnCrossClick();
		}else if (gameObject.name == "SubMenu"){
			SubMenu.SetActive(true);
		}else if (gameObject.name.Contains("GiftLotBtn")){
			PanelGiftLot.SetActive(true);
		}else if (gameObject.name == "CoinShopBtn"){
			PanelCoinsInapp.SetActive(true);
		}else if (gameObject.name == "GiftShopBtn"){
			PanelGiftInapp.SetActive(true);
		}else if (gameObject.name.Contains("GiftLot") == true){
			OnGiftDrop(gameObject.name);
		}else if (gameObject.name.Contains("GoHome")){
			Application.LoadLevel("SceneMainMenu");
		}else{
			OnInappClick();
		}
	}

	void OnInappClick(){
		giftInappHanler.OnInapp(gameObject.name);
	}

	public void OnGiftDrop(string giftId){
		int giftCount = DataStorageHandler.GetGiftInLot(giftId);
		// The count is decremented before the check. SetGiftInLot ignores negative values, so an
		// empty lot stays at 0 and nothing drops. Example: a stored 2 becomes 1, is saved, and one
		// gift drops.
		giftCount--;
		DataStorageHandler.SetGiftInLot(giftId, giftCount);
		if (giftCount >= 0){
			GameObject.Find("SubMenuPanel").gameObject.SetActive(false);
			transform.FindChild("LabelCount").GetComponent<UILabel>().text = string.Empty +giftCount;
			gameObject.transform.parent.parent.gameObject.SetActive(false);

			Constants.GiftTypes giftType = Constants.GiftTypes.cutedragon;
			switch(giftId){
			case Constants.GiftLot1:
				giftType = Constants.GiftTypes.cutedragon;
				break;
			case Constants.GiftLot2:
				giftType = Constants.GiftTypes.Egg;
				break;
			case Constants.GiftLot3:
				giftType = Constants.GiftTypes.FiryDragon;
				break;
			case Constants.GiftLot4:
				giftType = Constants.GiftTypes.goldbar;
				break;
			case Constants.GiftLot5:
				giftType = Constants.GiftTypes.thordragon;
				break;
				
			}
			Util.GetGiftHandler().GenerateRandomGift(giftType);
		}
	}

	public void OnCrossClick(){
		giftInappHanler.OnPanelHide();
	}
}
