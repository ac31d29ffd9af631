// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha, TweenColor): the value
// moves linearly from "from" to "to" over "duration" seconds of real time, then the tween switches
// itself off and sends callWhenFinished to eventReceiver.
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public enum Method {
		Linear,
		EaseIn,
		EaseOut,
	}

	public enum Style {
		Once,
	}

	/// <summary>
	/// Kept for the callers; the stand-in always moves linearly.
	/// </summary>
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished = string.Empty;

	private float mFactor = 0f;

	/// <summary>
	/// Reuses the T already on go (adds one if none) and plays it again from the start.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new() {
		T comp = go.GetComponent<T>();
		if(comp == null){
			comp = go.AddComponent<T>();
		}
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.enabled = true;
		return comp;
	}

	private void Update(){
		mFactor += Time.unscaledDeltaTime / duration;
		if(mFactor < 1f){
			Sample(mFactor);
			return;
		}
		Sample(1f);
		// Switched off before the callback, so a Begin made there restarts this tween.
		enabled = false;
		if(eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)){
			eventReceiver.SendMessage(callWhenFinished);
		}
	}

	protected abstract void Sample(float factor);
}

/// <summary>
/// Moves the local position.
/// </summary>
public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos){
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.transform.localPosition;
		comp.to = pos;
		return comp;
	}

	protected override void Sample(float factor){
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

/// <summary>
/// Scales the local scale.
/// </summary>
public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale){
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.transform.localScale;
		comp.to = scale;
		return comp;
	}

	protected override void Sample(float factor){
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

/// <summary>
/// Fades the alpha of the widget on its object.
/// </summary>
public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	public float alpha {
		set {
			UIWidget widget = GetComponent<UIWidget>();
			if(widget != null){
				Color color = widget.color;
				color.a = value;
				widget.color = color;
			}
		}
	}

	protected override void Sample(float factor){
		alpha = Mathf.Lerp(from, to, factor);
	}
}

/// <summary>
/// Changes the colour of the widget on its object.
/// </summary>
public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float factor){
		GetComponent<UIWidget>().color = Color.Lerp(from, to, factor);
	}
}
