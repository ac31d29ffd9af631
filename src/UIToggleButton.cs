using UnityEngine;

/// <summary>
/// One button of a ToggleButtonGroup, placed as a child of the group: a click checks it, and the
/// group unchecks the others.
/// </summary>
public class UIToggleButton : MonoBehaviour {
	public int UniqueId;
	public bool isChecked;

	void OnClick()
	{
		isChecked = true;
		transform.parent.GetComponent<ToggleButtonGroup>().Refresh(this);
	}
}
