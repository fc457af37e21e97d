// Stand-in for the NGUI interface kit: the widgets keep the state the scripts set; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text="";
}

public class UISprite : MonoBehaviour {
	public string spriteName="";
	public float fillAmount=1;
}

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

public class UIPanel : MonoBehaviour {
	public float alpha=1;
}

/// <summary>
/// A button: a click sends functionName to target.
/// </summary>
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick(){
		target.SendMessage(functionName);
	}
}

public static class UICamera {
	public static Camera currentCamera;
}
