/*
 * Freezes game time while shown; hiding or destroying the panel restores normal speed.
 */
using UnityEngine;
using RunForMoney;

public class PausePanel : UIBasePanel {
	private void OnDestroy(){
		Time.timeScale = 1f;
	}

	protected override void OnShow(object data){
		Time.timeScale = 0f;
	}

	protected override void OnHide(){
		Time.timeScale = 1f;
	}
}
