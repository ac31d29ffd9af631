/*
 * On click, plays the button sound and opens the TvPage panel.
 */
using UnityEngine;
using RunForMoney;

public class TvButton : MonoBehaviour {
	void	OnClick()
	{
		AudioPlayer.Instance.PlayAudio("button");
		UIManager.Instance.ShowPanel("TvPage", "AnchorCenter");		
	}
}
