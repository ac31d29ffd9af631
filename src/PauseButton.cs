/*
 * A click pauses the game unless it has stopped, shows the pause panel, and then sends PAUSE_SHOW
 * followed by GAME_PAUSE.
 */
using UnityEngine;
using RunForMoney;

public class PauseButton : MonoBehaviour {
	private void OnClick(){
		if(GameManager.Instance.State != GameManager.GameState.STOP){
			GameManager.Instance.Pause();
			UIManager.Instance.ShowPanel("PausePanel", "AnchorCenter");
			GameManager.Instance.SendMessage(GameEvent.PAUSE_SHOW);
			GameManager.Instance.SendMessage(GameEvent.GAME_PAUSE);
		}
	}
}
