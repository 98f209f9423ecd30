// Stand-in for NGUI, the game's UI kit: widgets keep their state and nothing is drawn. A tween's
// factor runs from 0 to 1 over its duration. UIButtonMessage is the button that sends its click to
// a handler, as the scenes' buttons do; the player clicks it.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public int width = 100;
	public int height = 100;
}

public class UISprite : UIWidget {
	public string spriteName;

	public void MakePixelPerfect() {
	}

	public void CalculateBounds() {
	}
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISlider : MonoBehaviour {
	private float current;

	/// <summary>
	/// Kept between 0 and 1.
	/// </summary>
	public float value {
		get => current;
		set => current = System.Math.Clamp(value, 0, 1);
	}
}

public class UITweener : MonoBehaviour {
	public float duration = 1;
	public float tweenFactor;

	public void ResetToBeginning() {
		tweenFactor = 0;
	}

	public void PlayForward() {
		enabled = true;
	}

	void Update() {
		tweenFactor = System.Math.Min(1, tweenFactor + Time.deltaTime / duration);
		if (tweenFactor >= 1)
			enabled = false;
	}
}

public class TweenAlpha : UITweener {
}

public class TweenScale : UITweener {
}

/// <summary>
/// Sends functionName to target with this button's object, on click.
/// </summary>
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	void OnClick() {
		target.SendMessage(functionName, gameObject);
	}
}
