/*
 * Handles pause-menu clicks by the GameObject's own name. Resume and Restart play a sound, call
 * GameManager and hide the pause panel, but only Resume sends GAME_RESUME. Back stops the game,
 * Help opens the full tutorial at the basic UI page, and other names do nothing.
 */
using UnityEngine;
using RunForMoney;

public class PauseMenu : MonoBehaviour {
	private void OnClick(){
		if(gameObject.name.Equals("Resume")){
			AudioPlayer.Instance.PlayAudio("button");
			GameManager.Instance.Resume();
			UIManager.Instance.HidePanel("PausePanel");
			GameManager.Instance.SendMessage(GameEvent.PAUSE_HIDE);
			GameManager.Instance.SendMessage(GameEvent.GAME_RESUME);
		}else if(gameObject.name.Equals("Restart")){
			AudioPlayer.Instance.PlayAudio("button");
			GameManager.Instance.Restart();
			UIManager.Instance.HidePanel("PausePanel");
			GameManager.Instance.SendMessage(GameEvent.PAUSE_HIDE);
		}else if(gameObject.name.Equals("Back")){
			AudioPlayer.Instance.PlayAudio("button");
			GameManager.Instance.Stop();
		}else if(gameObject.name.Equals("Help")){
			TutorialPage.TutorialData data = new TutorialPage.TutorialData();
			data.Index = (int)TutorialPage.PAGE.BASIC_UI;
			data.IsFullVer = true;
			UIManager.Instance.ShowPanel("TutorialPage", "AnchorCenter", data);
		}
	}
}
