/*
 * Shows a short time-left alert at the bottom of the screen: the reset event hides the alert
 * sprite and label, and the alert event plays a sound, shows the rounded minutes left and hides
 * both again after three seconds through an AlarmTimer on the sprite.
 */
using UnityEngine;
using RunForMoney;
using SyreVik.Util;

public class GameInfoPanelBottom : UIBasePanel{
	private const float TIME_LEFT_ALERT_LENGTH = 3.0f;

	public UILabel TimeLeftLabel;
	public UISprite TimeLeftAlert;

	private void Awake(){
		GameManager.Instance.RegisterEvent(GameEvent.GAME_INFO_RESET, this, Reset);
		GameManager.Instance.RegisterEvent(GameEvent.GAME_INFO_TIME_ALERT_SHOW, this, ShowTimeAlert);
	}

	private void OnDestroy(){
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_INFO_RESET, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_INFO_TIME_ALERT_SHOW, this);
	}

	private void Reset(){
		TimeLeftAlert.enabled = false;
		TimeLeftLabel.enabled = false;
	}

	private void ShowTimeAlert(){
		AudioPlayer.Instance.PlayAudio("electricity");
		TimeLeftAlert.enabled = true;
		TimeLeftLabel.enabled = true;
		// TimeLeft is divided by 60 and rounded, so 150 gives 2.5, which Mathf.Round turns into 2
		// because it rounds halves to even.
		TimeLeftLabel.text = Mathf.Round(GameManager.Instance.TimeLeft / 60).ToString();

		AlarmTimer alarmTimer = AlarmTimer.GetTimer(TimeLeftAlert.gameObject);
		alarmTimer.StartTimer(TIME_LEFT_ALERT_LENGTH, delegate{
			TimeLeftAlert.enabled = false;
			TimeLeftLabel.enabled = false;
		});
	}
}
