// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UIImageButton, UIAtlas): they only hold
// what the game sets on them (sprite name, text, colour); nothing is drawn.
using UnityEngine;

/// <summary>
/// Base of the sprite and label: the colour that TweenColor and TweenAlpha drive.
/// </summary>
public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UISprite : UIWidget {
	public string spriteName = string.Empty;
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

/// <summary>
/// Turning the button back on shows its normal sprite on the sprite under it.
/// </summary>
public class UIImageButton : MonoBehaviour {
	public string normalSprite = string.Empty;
	public string pressedSprite = string.Empty;
	public string hoverSprite = string.Empty;

	private bool mIsEnabled = true;

	public bool isEnabled {
		get { return mIsEnabled; }
		set {
			mIsEnabled = value;
			UISprite target = gameObject.GetComponentInChildren<UISprite>();
			if(value && target != null){
				target.spriteName = normalSprite;
			}
		}
	}
}

/// <summary>
/// Widgets drawing from an atlas with a replacement draw from the replacement instead.
/// </summary>
public class UIAtlas : MonoBehaviour {
	public UIAtlas replacement;
}
