using UnityEngine;

public partial class MazeControlMenu {
	/// <summary>
	/// True while the finger is down, with its screen position; the first touch is reported as
	/// mouse button 0.
	/// </summary>
	private bool GetTouchPos(out Vector3 touchPos){
		touchPos = Input.mousePosition;
		return Input.GetMouseButton(0);
	}
}
