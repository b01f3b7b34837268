/*
 * On each enable, shows every gift lot's stored count, keyed by the name of the label's parent
 * object.
 */
using UnityEngine;

public class GiftLotHandler : MonoBehaviour {
	public UILabel[] coinsCountArr;
	
	#region Public_
	public void OnEnable()
	{
		for(int i=0; i < coinsCountArr.Length; i++)
		{
			// The lookup key is the parent's scene name, so renaming a lot object changes which
			// stored count it shows.
			GameObject giftLotObj=coinsCountArr[i].gameObject.transform.parent.gameObject;
			string giftPrefId=giftLotObj.name;
			int giftCount=DataStorageHandler.GetGiftInLot(giftPrefId);
			coinsCountArr[i].text=""+giftCount;
		}
	}
	#endregion
}
