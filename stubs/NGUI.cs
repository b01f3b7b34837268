// Small working replacements for the NGUI members that the scripts call, not NGUI itself: labels and
// sprites keep their text and colour, and UICamera hands a click on as NGUI does: OnClick to the
// clicked object, whose UIButtonMessage sends the method it names to its target with the button.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text = string.Empty; }

public class UISprite : MonoBehaviour { public Color color = new Color(1, 1, 1); }

public class UISlicedSprite : UISprite { }

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (target != null) target.SendMessage(functionName, gameObject);
	}
}

public class UICamera : MonoBehaviour
{
	/// <summary>The layers whose objects receive clicks; a click on any other layer is dropped.</summary>
	public int eventReceiverMask = -1;

	/// <summary>A click on the object: false when a UI camera's mask or the object's disabled collider stops it.</summary>
	public static bool Click(GameObject button)
	{
		var collider = button.GetComponent<Collider>();
		if (collider != null && !collider.enabled) return false;
		foreach (var g in Engine.Live())
		{
			var cam = g.GetComponent<UICamera>();
			if (cam != null && (cam.eventReceiverMask & (1 << button.layer)) == 0) return false;
		}
		button.SendMessage("OnClick");
		return true;
	}
}
