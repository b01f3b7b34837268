/*
 * Plays one of four assigned clips through the object's single AudioSource. Each call swaps the
 * clip, so it replaces whatever that source was playing.
 */
using UnityEngine;

public class SoundHandler : MonoBehaviour {
	
	public AudioClip coinDropSound;
	public AudioClip giftDropSound;
	
	public AudioClip egyptBgSound;
	public AudioClip lawaBgSound;
	
	AudioSource audioSrc;
	
	#region Pri_
	// Use this for initialization
	void Start () {
	  // Every Play method depends on this reference, so none works before Start has run.
	  audioSrc=GetComponent<AudioSource>();	
	}
	#endregion Pri_
	
    #region Public_
	public void PlayCoinDropSound()
	{
		audioSrc.clip=coinDropSound;
		audioSrc.Play();
	}
	
	public void PlayGiftropSound()
	{
		audioSrc.clip=giftDropSound;
		audioSrc.Play();
	}
	
	public void PlayEgyptBgSound()
	{
		audioSrc.clip=egyptBgSound;
		audioSrc.Play();
	}
	
	public void PlayLawaBgSound()
	{
		audioSrc.clip=lawaBgSound;
		audioSrc.Play();
	}
	#endregion Public_
}
