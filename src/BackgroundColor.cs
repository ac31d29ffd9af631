/*
 * A component that does nothing, because its Start and OnDestroy handlers are both empty.
 */
using UnityEngine;

public class BackgroundColor : MonoBehaviour {

	void Start () {
	}

	void OnDestroy () {
	}
}
