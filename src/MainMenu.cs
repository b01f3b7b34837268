/*
 * Handles the main menu and the level selection buttons, dispatching on the clicked button's name.
 * Start spawns the ads manager prefab unless AddsManager reports it already done. Play swaps the
 * menu panel for the selection panel and may show an interstitial. RemoveAds spends 1000 stored
 * coins to set a saved flag. Selection buttons load a scene or return to the menu. Messages go to
 * a label named Error and are cleared two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MainMenu : MonoBehaviour
{
	public GameObject GameSelection;
	public GameObject Menu;
	
	public void Start(){
		
		if( AddsManager.IsAlreadyDone == false ){
		Instantiate(Resources.Load("AdsManager"));
		}
	}
	
	private void Buttonsclickec( GameObject button )
	{
		if(button.gameObject.name == "Play")
		{
			GameObject.Find("Error").GetComponent<UILabel>().text = string.Empty;
			Menu.SetActive(false);
			GameSelection.SetActive(true);
			
			// The interstitial is skipped once the RemoveAdds preference is "Done", or when no
			// spawned manager is found under its clone name.
			if(PlayerPrefs.GetString("RemoveAdds",string.Empty) != "Done" && GameObject.Find("AdsManager(Clone)") != null )
			{
				GameObject.Find("AdsManager(Clone)").GetComponent<AddsManager>().ShowCBInterstial();
			}
			
		}
		else if(button.gameObject.name == "MoreGames")
		{
			Chartboost.showMoreApps();
		}
		else if(button.gameObject.name == "RemoveAds" )
		{
			if( PlayerPrefs.GetString("RemoveAdds",string.Empty) == "Done")
			{
				GameObject.Find("Error").GetComponent<UILabel>().text="Ads already removed.";
				StartCoroutine(HideErrorMessage());
			}
			else if( PlayerPrefs.GetInt(Constants.StorageKey.Coins.ToString(),0) >= 1000)
			{
				// The flag is saved first, then the deduction rereads the stored balance, so 1500
				// coins become 500.
				PlayerPrefs.SetString("RemoveAdds","Done");
				PlayerPrefs.SetInt(Constants.StorageKey.Coins.ToString(),PlayerPrefs.GetInt(Constants.StorageKey.Coins.ToString(),0) - 1000);
				GameObject.Find("AdsManager(Clone)").GetComponent<AddsManager>().HideAllAds();
				GameObject.Find("Error").GetComponent<UILabel>().text="Ads removed.";
				StartCoroutine(HideErrorMessage());
			}
			else
			{
				GameObject.Find("Error").GetComponent<UILabel>().text="1000 Coins Required.";
				StartCoroutine(HideErrorMessage());
			}
		}
	}
	
	IEnumerator HideErrorMessage()
	{
		yield return new WaitForSeconds(2);
		// The label is looked up again after the wait and left alone if it no longer exists, for
		// example after a scene load.
		if(GameObject.Find("Error") != null)
		    GameObject.Find("Error").GetComponent<UILabel>().text = string.Empty;
	}
	
	private void SelectionButtonsclickec( GameObject button )
	{
	if(button.gameObject.name == "Lawa")
	{
		Application.LoadLevel("SceneLawa");
	}
		
		
	else if(button.gameObject.name == "Egypt")
	{
		Application.LoadLevel("SceneEgypt");
	}
	else if(button.gameObject.name == "Fish")
	{
		Application.LoadLevel("SceneFish");
	}
		
	else if(button.gameObject.name == "Home")
	{
			Menu.SetActive(true);
			GameSelection.SetActive(false);
	}
	}
}
