// Small working replacement for iTween's iTweenEvent, not iTween itself: Play() runs the tween that
// its object is given (a move by an amount, or a shake that ends where it began) over its time,
// one step a frame, then sends its oncomplete message to its target.
using System.Collections;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
	public enum TweenType { MoveBy, ShakePosition }

	public TweenType type;
	public Vector3 amount;
	public float time = 1;
	public string oncomplete;
	public GameObject oncompletetarget;

	public void Play()
	{
		StartCoroutine(Tween());
	}

	IEnumerator Tween()
	{
		var start = transform.localPosition;
		float begun = Time.time;
		while (Time.time - begun < time)
		{
			float done = (Time.time - begun) / time;
			transform.localPosition = start + amount * (type == TweenType.MoveBy ? done : Mathf.Sin(done * 40) * (1 - done));
			yield return null;
		}
		transform.localPosition = type == TweenType.MoveBy ? start + amount : start;
		if (!string.IsNullOrEmpty(oncomplete)) (oncompletetarget != null ? oncompletetarget : gameObject).SendMessage(oncomplete);
	}
}
