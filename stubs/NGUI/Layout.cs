// Stand-in for NGUI's UIRoot, UIAnchor and UICamera: the root list, the anchor's side and camera,
// and the object under the finger. Nothing is laid out or raycast here.
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Every live root is in list while it is enabled.
/// </summary>
public class UIRoot : MonoBehaviour {
	public static List<UIRoot> list = new List<UIRoot>();

	private void OnEnable(){
		// Roots dropped with a whole world (the start's reset) never got OnDestroy.
		list.RemoveAll(root => root == null);
		if(!list.Contains(this)){
			list.Add(this);
		}
	}

	private void OnDisable(){
		list.Remove(this);
	}

	private void OnDestroy(){
		list.Remove(this);
	}
}

public class UIAnchor : MonoBehaviour {
	public enum Side {
		BottomLeft,
		Left,
		TopLeft,
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		Center,
	}

	public Side side = Side.Center;
	public Camera uiCamera;
}

/// <summary>
/// hoveredObject is the widget under the touch; the start sets it as it feeds input.
/// </summary>
public class UICamera : MonoBehaviour {
	public static GameObject hoveredObject;
}
