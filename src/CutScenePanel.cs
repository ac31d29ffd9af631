/*
 * Plays the enemy-spawn banner and the full-size win and lose cut scenes when the game manager
 * raises the matching events. Each handler plays a sound, activates this object and picks which
 * sprite shows. The spawn banner runs three position tweens in a row, each started by the previous
 * one's finish callback, while win and lose wait CUT_SCENE_LENGTH seconds on a timer. Each
 * sequence ends by hiding the panel and sending a matching *_HIDE event, and win or lose also ends
 * the game with that result. Showing the panel through the UI manager deactivates this object, so
 * nothing is visible until an event arrives.
 */
using UnityEngine;
using RunForMoney;
using SyreVik.Util;

public class CutScenePanel : UIBasePanel {
	const float CUT_SCENE_SPAWN_LENGTH = 1.0f;
	const float CUT_SCENE_LENGTH = 2.0f;
	
	public UISprite CutSceneSprite;
	public GameObject SmallCutSceneSprite;

	/// <summary>
	/// These registrations stay in place while OnShow keeps the object inactive. OnDestroy removes
	/// each one by this owner.
	/// </summary>
	void Awake() 
	{
		GameManager.Instance.RegisterEvent(GameEvent.CUT_SCENE_ENEMY_SPAWN, this, SpawnCutScene);
		GameManager.Instance.RegisterEvent(GameEvent.CUT_SCENE_WIN, this, WinCutScene); 
		GameManager.Instance.RegisterEvent(GameEvent.CUT_SCENE_LOSE, this, LoseCutScene);
        // A maze restart hides the panel, dismissing any cut scene that is on screen.
        GameManager.Instance.RegisterEvent(GameEvent.MAZE_RESTART, this, Hide);
	}
	
	void OnDestroy()
	{
		GameManager.Instance.UnRegisterEvent(GameEvent.CUT_SCENE_ENEMY_SPAWN, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.CUT_SCENE_WIN, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.CUT_SCENE_LOSE, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.MAZE_RESTART, this);
	}
	
	protected override void OnShow(object data)
	{
		gameObject.SetActive(false);
	}
	
	void SpawnCutScene()
	{
		AudioPlayer.Instance.PlayAudio("warning");
		
		gameObject.SetActive(true);
		CutSceneSprite.enabled = false;
		SmallCutSceneSprite.SetActive(true);
		// Slides the banner to x = -240 over 0.1 s. The finish callback is found by method name on
		// this object, so renaming SpawnCutSceneStay breaks the chain.
		TweenPosition tp = TweenPosition.Begin(SmallCutSceneSprite, 0.1f, new Vector3(-240, 0, 0));
		tp.method = UITweener.Method.EaseOut;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "SpawnCutSceneStay";
		// The tutorial page appears alongside the banner only until that page is marked read.
		if (!TutorialPage.IsRead((int)TutorialPage.PAGE.HUNTER_RELEASED))
		{
			TutorialPage.TutorialData data = new TutorialPage.TutorialData();
			data.Index = (int)TutorialPage.PAGE.HUNTER_RELEASED;
			UIManager.Instance.ShowPanel("TutorialPage", "AnchorCenter", data);
		}
	}
	
	void SpawnCutSceneStay()
	{
		// Tweening to the position the banner already holds, for 0.8 s, keeps it still as a pause.
		// The whole banner sequence takes 0.1 + 0.8 + 0.1 = 1.0 s.
		TweenPosition tp = TweenPosition.Begin(SmallCutSceneSprite, 0.8f, new Vector3(-240, 0, 0));
		tp.method = UITweener.Method.EaseIn;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "SpawnCutSceneBack";
	}
	
	void SpawnCutSceneBack()
	{
		TweenPosition tp = TweenPosition.Begin(SmallCutSceneSprite, 0.1f, new Vector3(0, 0, 0));
		tp.method = UITweener.Method.EaseIn;
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "SpawnCutSceneFinished";
	}
	
	void SpawnCutSceneFinished()
	{
		// Hide comes before the event, so listeners reacting to SPAWN_HIDE see the banner already
		// gone.
		Hide();
        GameManager.Instance.SendMessage(GameEvent.CUT_SCENE_ENEMY_SPAWN_HIDE);
	}
	
	void WinCutScene()
	{
		AudioPlayer.Instance.PlayAudio("result_success");
		
		gameObject.SetActive(true);
		CutSceneSprite.enabled = true;
		SmallCutSceneSprite.SetActive(false);
		// The sprite variant follows the player character's IsMale flag.
		CutSceneSprite.spriteName = GameManager.Instance.Character.IsMale ? "YouWin" : "YouWin_2";
		AlarmTimer tweenTimer = AlarmTimer.GetTimer(gameObject);
		// After 2 s the callback hides the panel, ends the game as a win, and only then sends
		// WIN_HIDE.
		tweenTimer.StartTimer(CUT_SCENE_LENGTH, delegate() {
			Hide();
			GameManager.Instance.GameOver(true);
            GameManager.Instance.SendMessage(GameEvent.CUT_SCENE_WIN_HIDE);
		});
	}
	
	void LoseCutScene()
	{
		AudioPlayer.Instance.PlayAudio("arrested");
		
		gameObject.SetActive(true);
		CutSceneSprite.enabled = true;
		SmallCutSceneSprite.SetActive(false);
		CutSceneSprite.spriteName = GameManager.Instance.Character.IsMale ? "arrested" : "arrested_2";
		AlarmTimer tweenTimer = AlarmTimer.GetTimer(gameObject);
		// Same order as the win case, but GameOver gets false.
		tweenTimer.StartTimer(CUT_SCENE_LENGTH, delegate() {
			Hide();
			GameManager.Instance.GameOver(false);
            GameManager.Instance.SendMessage(GameEvent.CUT_SCENE_LOSE_HIDE);
		});
	}
}
