/*
 * Sets the camera's orthographic size once, at start, to 0.665 × height ÷ width; for example, a
 * 1080×1920 portrait screen gives about 1.18.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraScaler : MonoBehaviour {

	void Start() {
 
		Camera cam = GetComponent< Camera >();

        float rate = 1.33f * Screen.height / Screen.width / 2; 

        cam.orthographicSize = rate;
    }
}
