/*
 * Keeps one toggle button in the list checked and the rest unchecked, remembers it, and passes its
 * UniqueId to an optional callback when Refresh runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToggleButtonGroup : MonoBehaviour {
	public delegate void RefreshCallback( ToggleButtonGroup inGroup, int selectedUniqueId );

	public List<UIToggleButton> mButtons;
	private UIToggleButton mCurrentSelected;
	private RefreshCallback mRefreshCB;

	void Start () {
	
	}
	
	public void	SetRefreshCB( RefreshCallback callback )
	{
		mRefreshCB = callback;
	}

	/// <summary>
	/// Checks every button whose UniqueId matches and unchecks the others; unlike Refresh, it does
	/// not invoke the callback.
	/// </summary>
	public void SetCurrentSelected( int selectedUniqueId )
	{
		foreach( UIToggleButton button in mButtons )
		{
			if ( button.UniqueId == selectedUniqueId ) {
				button.isChecked = true;
				mCurrentSelected = button;
			} else {
				button.isChecked = false;
			}
		}
	}

	public void Refresh(UIToggleButton currentSelected)
	{
		mCurrentSelected = currentSelected;	
		foreach( UIToggleButton button in mButtons )
		{
			if ( button != currentSelected ) 
				button.isChecked = false;
		}

		if ( mRefreshCB != null )
			mRefreshCB( this, currentSelected.UniqueId );
	}

	/// <summary>
	/// Returns 0 while nothing has been selected.
	/// </summary>
	public int GetCurrentSelectedId()
	{
		if ( mCurrentSelected != null )
		{
			return mCurrentSelected.UniqueId;
		}		
		return 0;
	}
}
