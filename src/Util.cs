/*
 * Static helpers that find scene objects by tag or name and return a component from them, plus a
 * minutes-and-seconds formatter. Each lookup searches the scene again on every call.
 */
using UnityEngine;
using System;


public class Util {

	public static GameSceneController GetGameSceneController ()
	{
		GameObject gameSceneObj = GameObject.FindGameObjectWithTag ("Scene");
		return gameSceneObj.GetComponent<GameSceneController> ();
	}

	public static GiftHandler GetGiftHandler ()
	{
		GameObject gameSceneObj = GameObject.Find ("GiftsPanel");
		return gameSceneObj.GetComponent<GiftHandler> ();
	}

	/// <summary>
	/// Formats second minus first as zero-padded "mm : ss". For example, 10 and 75 give 65 s, which
	/// becomes "01 : 05". Only the Minutes and Seconds parts are used, so hours are not shown.
	/// </summary>
	public static string GetTimeLeftInString(float first, float second)
	{
		TimeSpan timeSpan = TimeSpan.FromSeconds (second - first);
		string min = timeSpan.Minutes < 10 ? ("0" + timeSpan.Minutes) : string.Empty + timeSpan.Minutes;
		string sec = timeSpan.Seconds < 10 ? ("0" + timeSpan.Seconds) : string.Empty + timeSpan.Seconds;


		return min + " : " + sec;
	}


	public static AddsManager adsHandler {

		get { 
			var manager = GameObject.FindGameObjectWithTag ("AdsController");
			return manager.GetComponent<AddsManager> ();
		}
	}

	/// <summary>
	/// Looks up the object tagged "AdsController" and returns its SoundHandler component.
	/// </summary>
	public static SoundHandler soundHandler {

		get { 
			var manager = GameObject.FindGameObjectWithTag ("AdsController");
			return manager.GetComponent<SoundHandler> ();
		}
	}

}
