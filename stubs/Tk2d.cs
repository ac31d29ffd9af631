// Stand-in for 2D Toolkit's tk2dCameraAnchor and tk2dBaseSprite.Anchor: the anchor only keeps its
// camera and anchor point; nothing is moved or drawn.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour {
	public Camera AnchorCamera;
	public tk2dBaseSprite.Anchor AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
}

public class tk2dBaseSprite : MonoBehaviour {
	public enum Anchor {
		LowerLeft,
		LowerCenter,
		LowerRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		UpperLeft,
		UpperCenter,
		UpperRight,
	}
}
