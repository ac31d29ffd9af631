/*
 * Deactivates its own object on start; a click only writes a debug log line.
 */
using UnityEngine;

public class TapjoyButton : MonoBehaviour
{
	void Start()
	{
		gameObject.SetActive(false);
	}
	
	void OnClick()
	{
		Debug.Log("TapjoyButton clicked");
	}
}
