// Stand-in for the NGUI 2.x UI library: buttons, slider, button messages and the draggable camera types.
// The host plays the touch input: it sends OnClick (and the game's own messages) to the button objects.
using UnityEngine;

public class UIButtonColor : MonoBehaviour { }

public class UIButton : UIButtonColor
{
	bool enabledState = true;
	public bool isEnabled { get { return enabledState; } set { enabledState = value; } }
}

// On OnClick: sends functionName (with this button's GameObject as the argument, no receiver required)
// to target, or to this GameObject when target is null.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject to = target != null ? target : gameObject;
		to.Send(functionName, gameObject, true, false);
	}
}

public class UISlider : MonoBehaviour
{
	float v = 1f;
	public float sliderValue { get { return v; } set { v = Mathf.Clamp(value, 0f, 1f); } }
}

public class UIDraggableCamera : MonoBehaviour { }

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
