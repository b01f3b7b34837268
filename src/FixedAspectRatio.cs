/*
 * Forces the camera to a square aspect ratio on Awake, in edit mode too.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class FixedAspectRatio: MonoBehaviour
{
	private void Awake()
	{
		gameObject.camera.aspect = 1;
	}
}
