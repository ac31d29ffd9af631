/*
 * Drives the in-game HUD: a countdown timer, the reward total, a reward-per-second label and a red
 * warning overlay. Handlers registered in Awake reset the labels, toggle the warning and pull
 * fresh reward numbers from the game manager's reward manager. Update redraws the timer every
 * frame during play and, below TICK_TIME seconds, plays a clock tick each time the shown string
 * changes. Showing or hiding this panel also shows or hides three companion panels at fixed
 * anchors.
 */
using UnityEngine;
using RunForMoney;

public class GameInfoPanel : UIBasePanel {
	
	const float TURNING_FACTOR = 3.1f;
	const float TICK_TIME = 30;
	
	public TweenAlpha TimeCostAlphaTweener;
	public TweenPosition TimeCostPositionTweener;	
	public UISprite WarningRedFrame;
	public UISprite WarningWord;
	public UILabel RewardPerSecondLabel;
	
	UILabel mReward;
	UILabel mTimer;
	string mLastTimeString = string.Empty;

	void Awake() 
	{
		GameManager.Instance.RegisterEvent(GameEvent.GAME_INFO_RESET, this, Reset);
		GameManager.Instance.RegisterEvent(GameEvent.MAZE_RESTART, this, Reset);
		GameManager.Instance.RegisterEvent(GameEvent.GAME_INFO_WARNING_SHOW, this, ShowWarning);
		GameManager.Instance.RegisterEvent(GameEvent.GAME_INFO_WARNING_HIDE, this, HideWarning);
		GameManager.Instance.RegisterEvent(GameEvent.GAME_INFO_REFRESH_REWARD, this, RefreshReward);
		GameManager.Instance.RegisterEvent(GameEvent.GAME_INFO_REFRESH_REWARD_PER_SECOND, this, RefreshRewardPerSecond);
		
		// The panel needs direct children named Reward and Timer that carry UILabel components. If
		// either is missing, FindChild returns null and this line throws.
		mReward = transform.FindChild("Reward").GetComponent<UILabel>();
		mTimer = transform.FindChild("Timer").GetComponent<UILabel>();
		
		// Starting the time-cost indicator fully transparent keeps it invisible until a tween
		// raises its alpha.
		if (TimeCostAlphaTweener != null)
		{
			TimeCostAlphaTweener.alpha = 0;
		}
	}
	
	void OnDestroy()
	{
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_INFO_RESET, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.MAZE_RESTART, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_INFO_WARNING_SHOW, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_INFO_WARNING_HIDE, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_INFO_REFRESH_REWARD, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_INFO_REFRESH_REWARD_PER_SECOND, this);
	}
	
	protected override void OnShow(object data)
	{
		UIManager.Instance.ShowPanel("PanelInGameInfoCenter", "AnchorCenter");
		UIManager.Instance.ShowPanel("PanelInGameInfoBottom", "AnchorBottomLeft");
		UIManager.Instance.ShowPanel("PanelInGameInfoTopRight", "AnchorTopRight");
	}
	
	protected override void OnHide()
	{
		UIManager.Instance.HidePanel("PanelInGameInfoCenter");
		UIManager.Instance.HidePanel("PanelInGameInfoBottom");
		UIManager.Instance.HidePanel("PanelInGameInfoTopRight");
	}
	
	void ShowWarning()
	{
		WarningRedFrame.enabled = true;
		WarningWord.enabled = true;
		if (!TutorialPage.IsRead((int)TutorialPage.PAGE.TARGETED))
		{
			TutorialPage.TutorialData data = new TutorialPage.TutorialData();
			data.Index = (int)TutorialPage.PAGE.TARGETED;
			UIManager.Instance.ShowPanel("TutorialPage", "AnchorCenter", data);
		}
	}
	
	void HideWarning()
	{
		WarningRedFrame.enabled = false;
		WarningWord.enabled = false;
	}
	
	void Reset()
	{
		// The timer first shows the stage's full GameTime, looked up by the current maze's
		// StageId.
		mTimer.text = GameTool.TimeFormat(StageStaticInfoLoader.GetInfoById(GameManager.Instance.Maze.StageId).GameTime);
		// Seeding this with the formatted TICK_TIME means no tick plays while the display still
		// shows that same string.
		mLastTimeString = GameTool.TimeFormat(TICK_TIME);
		HideWarning();
		mReward.text = "0";
		RewardPerSecondLabel.text = "0";
	}
	
	void Update()
	{
		// The timer freezes whenever the state is anything other than PLAYING.
		if (GameManager.Instance.State != GameManager.GameState.PLAYING)
			return;
		
		mTimer.text = GameTool.TimeFormat(GameManager.Instance.TimeLeft);
		// For example, once TimeLeft drops below 30, a tick plays on the first frame the formatted
		// text differs from the stored one, and then again only at the next change. This gives one
		// tick per change of the shown string rather than one per frame.
		if (GameManager.Instance.TimeLeft < TICK_TIME && !mLastTimeString.Equals(mTimer.text))
		{
			AudioPlayer.Instance.PlayAudio("clock_tick");
			mLastTimeString = mTimer.text;
		}	
	}
	
	void RefreshReward()
	{
		mReward.text = GameTool.RewardFormat(GameManager.Instance.RewardManager.Reward);
	}
	
	void RefreshRewardPerSecond()
	{
		RewardPerSecondLabel.text = GameTool.RewardFormat(GameManager.Instance.RewardManager.RewardPerSecond);
		
		// Scales the label's parent up to 2x over 0.25 s. The finish callback then shrinks it
		// back, making a short pulse.
		TweenScale ts = TweenScale.Begin(RewardPerSecondLabel.transform.parent.gameObject, 0.25f, new Vector3(2, 2, 2));
		ts.style = UITweener.Style.Once;
		ts.method = UITweener.Method.EaseOut;
		ts.eventReceiver = gameObject;
		ts.callWhenFinished = "RewardPerSecondEmphasizeEndAnimation";
	}
	
	void RewardPerSecondEmphasizeEndAnimation()
	{
		TweenScale ts = TweenScale.Begin(RewardPerSecondLabel.transform.parent.gameObject, 0.25f, Vector3.one);
		ts.style = UITweener.Style.Once;
		ts.method = UITweener.Method.EaseIn;
		// Begin reuses the tween component already on that object. Without clearing these, the
		// callback set by RefreshRewardPerSecond would fire again after the shrink and loop the
		// pulse.
		ts.eventReceiver = null;
		ts.callWhenFinished = string.Empty;
	}
}
