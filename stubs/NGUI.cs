// Stand-in for the NGUI widgets that the scripts use, not NGUI's code: they hold their values and draw nothing.
using UnityEngine;

public class UIRoot : MonoBehaviour {
	public int manualHeight;
}

public class UIWidget : MonoBehaviour {
	public class AnchorPoint {
		public int absolute;
	}

	public AnchorPoint bottomAnchor = new AnchorPoint ();
}

public class UILabel : UIWidget {
	public string text;
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UIButton : MonoBehaviour {
	public string normalSprite, hoverSprite, pressedSprite;
}

public class UICamera : MonoBehaviour {
	public static GameObject fallThrough; // gets the taps that hit no widget
}

public static class NGUITools {
	public static void SetActive (GameObject go, bool state) {
		go.SetActive (state);
	}
}

// Fades for duration seconds once enabled, then sends callWhenFinished to eventReceiver.
public class TweenAlpha : MonoBehaviour {
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float elapsed;

	void Update () {
		if (elapsed >= duration) return;
		elapsed += Time.deltaTime;
		if (elapsed >= duration) eventReceiver.SendMessage (callWhenFinished);
	}
}
