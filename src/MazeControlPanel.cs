/*
 * Runs the maze control panel and its single skill button, which casts rush for a male character
 * and hide otherwise. Awake instantiates the depth-mask camera prefab for the current control
 * setting under the first UIRoot, and rebinds the button's label, cooldown label, mask and tweens
 * to objects inside that prefab. Start registers GameManager events, finds the depth-mask camera
 * by name and reads the skill durations for the current level. Casting disables the button and
 * starts a mask that shrinks over 30 seconds. A chained timer then covers the active time and the
 * rest of the cooldown, while a second timer counts down the cooldown label.
 */
using UnityEngine;
using System.Collections.Generic;
using RunForMoney;
using SyreVik.Util;

public class MazeControlPanel : UIBasePanel {
	private const float RUSH_COOL_DOWN = 30;
	private const float HIDE_COOL_DOWN = 30;

	public GameObject RushButton;
	public UILabel RushLabel;
	public UILabel RushCooldownLabel;
	public GameObject RushButtonMaskPart;
	public Transform RushDepthMask;
	public UIImageButton GoStright;
	public UIImageButton TurnLeft;
	public UIImageButton TurnRight;
	public Color RushLabelColorOn = Color.white;
	public Color RushLabelColorOff = Color.white;

	private float mRushUsage;
	private float mHideUsage;
	private AlarmTimer mRushTimer;
	private AlarmTimer mCooldownLabelTimer;
	private TweenScale mRushMaskTweenScale;
	private Dictionary<MovableDirection, string> mNaviSprites;
	public TweenScale RushLabelTweenScale;
	public TweenColor RushLabelTweenColor;
	private Camera mDepthMaskCamera;

	private void Awake(){
		string prefabName = GameManager.Instance.ControlSetting == StageInfo.ControlSetting.BUTTON ? "UIPrefabs/DepthMaskCameraOld" : "UIPrefabs/DepthMaskCameraNew";
		Transform mask = (Instantiate(Resources.Load(prefabName)) as GameObject).transform;
		mask.parent = UIRoot.list[0].transform;
		mask.transform.localScale = Vector3.one;
		// These lookups overwrite any values assigned in the inspector, so the fields point into
		// the instantiated mask prefab.
		RushButtonMaskPart = mask.FindChild("AnchorBottom").FindChild("PanelMazeControl").FindChild("Rush Button").gameObject;
		RushLabel = RushButtonMaskPart.transform.FindChild("Label").GetComponent<UILabel>();
		RushCooldownLabel = RushButtonMaskPart.transform.FindChild("CooldownLabel").GetComponent<UILabel>();
		RushDepthMask = RushButtonMaskPart.transform.FindChild("DepthMask");
		RushLabelTweenScale = RushButtonMaskPart.transform.FindChild("Label").GetComponent<TweenScale>();
		RushLabelTweenColor = RushButtonMaskPart.transform.FindChild("Label").GetComponent<TweenColor>();
	}

	private void Start(){
		GameManager.Instance.RegisterEvent(GameEvent.PRE_GAME_SHOW_IN_GAME_MAP, this, Hide);
		GameManager.Instance.RegisterEvent(GameEvent.CHARACTER_RUSH, this, OnSkillUsed);
		GameManager.Instance.RegisterEvent(GameEvent.MAZE_RESTART, this, Reset);
		GameManager.Instance.RegisterEvent(GameEvent.GAME_START, this, ResetRushStatus);
		GameManager.Instance.RegisterEvent(GameEvent.GAME_PAUSE, this, Pause);
		GameManager.Instance.RegisterEvent(GameEvent.GAME_RESUME, this, Resume);

		mNaviSprites = new Dictionary<MovableDirection, string>();
		mNaviSprites.Add(MovableDirection.NORTH, "navi_forward");
		mNaviSprites.Add(MovableDirection.EAST, "navi_right");
		mNaviSprites.Add(MovableDirection.SOUTH, "navi_back");
		mNaviSprites.Add(MovableDirection.WEST, "navi_left");

		// The first camera whose name starts with "DepthMaskCamera" is used, which also matches an
		// instantiated "(Clone)". If none exists the field stays null, and OnShow checks for that.
		foreach(Camera cam in Camera.allCameras){
			if(cam.name.StartsWith("DepthMaskCamera")){
				mDepthMaskCamera = cam;
				break;
			}
		}

		// Each value is the active time, passed to the same timer as the 30 cooldown.
		mRushUsage = SkillDataLoader.GetItemDataById(SkillItemData.SKILL_RUSH).GetEffectValueWithCurrentLevel();
		mHideUsage = SkillDataLoader.GetItemDataById(SkillItemData.SKILL_HIDE).GetEffectValueWithCurrentLevel();

		// The panel starts with the button usable and the mask collapsed to zero height.
		EnableRushButton(true);
		ResetMaskScale();
	}

	private void OnDestroy(){
		GameManager.Instance.UnRegisterEvent(GameEvent.PRE_GAME_SHOW_IN_GAME_MAP, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.CHARACTER_RUSH, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.MAZE_RESTART, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_START, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_PAUSE, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_RESUME, this);
	}

	/// <summary>
	/// Depth 3 draws the mask camera over the panel. The button label is localized as rush or hide,
	/// depending on the character's gender.
	/// </summary>
	protected override void OnShow(object data){
		if(mDepthMaskCamera != null){
			mDepthMaskCamera.depth = 3;
		}
		gameObject.SetActive(true);
		RushButtonMaskPart.SetActive(true);
		RushButton.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "game_rush";

		// Update the button label
		Character player = GameManager.Instance.Character;
		UILocalize localize = RushLabel.GetComponent<UILocalize>();
		localize.key = player.IsMale ? "GAME_RUSH_BUTTON" : "GAME_HIDE_BUTTON";
		localize.Localize();
	}

	protected override void OnHide(){
		RushButtonMaskPart.SetActive(false);
	}

	/// <summary>
	/// Pause drops the mask camera to depth 1 and freezes the cooldown mask tween.
	/// </summary>
	private void Pause(){
		mDepthMaskCamera.depth = 1f;
		EnableCoolDownMask(false);
	}

	/// <summary>
	/// The camera depth is restored in any case, but the mask tween restarts only if the game has
	/// not stopped.
	/// </summary>
	private void Resume(){
		mDepthMaskCamera.depth = 3f;
		if(GameManager.Instance.State == GameManager.GameState.STOP){
			return;
		}
		EnableCoolDownMask(true);
	}

	/// <summary>
	/// Resets a restarted maze: the panel is re-shown, the button re-enabled, the mask collapsed
	/// and the tween reference dropped. Both timers are stopped so that no earlier callback
	/// re-enables the button or updates the label.
	/// </summary>
	private void Reset(){
		OnShow(null);
		EnableRushButton(true);
		ResetMaskScale();
		mRushMaskTweenScale = null;
		if(mRushTimer != null){
			mRushTimer.StopTimer();
		}
		if(mCooldownLabelTimer != null){
			mCooldownLabelTimer.StopTimer();
		}
	}

	private void ResetMaskScale(){
		Vector3 bgScale = RushButton.transform.FindChild("Background").localScale;
		// A y scale of 0 hides the mask while keeping the button's x and z.
		RushDepthMask.localScale = new Vector3(bgScale.x, 0, bgScale.z);
		EnableCoolDownMask(false);
	}

	private void ResetRushStatus(){
	}

	private void EnableCoolDownMask(bool enabled){
		if(mRushMaskTweenScale != null){
			mRushMaskTweenScale.enabled = enabled;
		}
	}

	private void OnSkillUsed(){
		if(GameManager.Instance.Character.IsMale){
			CastRush();
		}else{
			CastHide();
		}
	}

	private void CastRush(){
		AudioPlayer.Instance.PlayAudio("speed_up");
		GameManager.Instance.Character.IsRushing = true;
		EnableRushButton(false);

		// The mask starts at twice the background's height and tweens to zero height over
		// RUSH_COOL_DOWN. A background y of 80 gives 160 shrinking to 0 in 30 s.
		Vector3 scale = RushButton.transform.FindChild("Background").localScale;
		scale.y *= 2;
		RushDepthMask.localScale = scale;
		mRushMaskTweenScale = TweenScale.Begin(RushDepthMask.gameObject, RUSH_COOL_DOWN, new Vector3(scale.x, 0, scale.z));

		mRushTimer = AlarmTimer.GetTimer(GameManager.Instance.Character.gameObject);
		// The character's timer is reused inside its own callback. With mRushUsage 5, rushing ends
		// at 5 s and the button returns at 5 + 25 = 30 s, matching the mask tween.
		mRushTimer.StartTimer(mRushUsage, delegate{
			GameManager.Instance.Character.IsRushing = false;
			mRushTimer.StartTimer(RUSH_COOL_DOWN-mRushUsage, delegate{
				EnableRushButton(true);
			});
		});
		mCooldownLabelTimer = AlarmTimer.GetTimer(RushCooldownLabel.gameObject);
		// No completion callback is given, and each tick updates the countdown text.
		mCooldownLabelTimer.StartTimer(RUSH_COOL_DOWN, null, OnRushTimeTick);
	}
	
	/// <summary>
	/// time is elapsed and totalTime the full length, so 12.4 of 30 shows "18", since "F0" rounds
	/// 17.6 to a whole number. The result fills the localized format's placeholder.
	/// </summary>
	public void OnRushTimeTick(float time, float totalTime){
		if(RushCooldownLabel != null){
			string cooldownFormat = Localization.Localize("GAME_COOLDOWN_INFO");
			RushCooldownLabel.text = string.Format(cooldownFormat, (totalTime-time).ToString("F0"));
		}
	}

	/// <summary>
	/// Mirrors CastRush with the hide sound, IsHiding and mHideUsage. The mask still uses
	/// RUSH_COOL_DOWN and the label HIDE_COOL_DOWN, both 30.
	/// </summary>
	private void CastHide(){
		AudioPlayer.Instance.PlayAudio("hide");
		GameManager.Instance.Character.IsHiding = true;
		EnableRushButton(false);

		Vector3 scale = RushButton.transform.FindChild("Background").localScale;
		scale.y *= 2;
		RushDepthMask.localScale = scale;
		mRushMaskTweenScale = TweenScale.Begin(RushDepthMask.gameObject, RUSH_COOL_DOWN, new Vector3(scale.x, 0, scale.z));

		mRushTimer = AlarmTimer.GetTimer(GameManager.Instance.Character.gameObject);
		mRushTimer.StartTimer(mHideUsage, delegate{
			GameManager.Instance.Character.IsHiding = false;
			mRushTimer.StartTimer(RUSH_COOL_DOWN-mHideUsage, delegate{
				EnableRushButton(true);
			});
		});
		mCooldownLabelTimer = AlarmTimer.GetTimer(RushCooldownLabel.gameObject);
		mCooldownLabelTimer.StartTimer(HIDE_COOL_DOWN, null, OnRushTimeTick);
	}

	/// <summary>
	/// All three states get the same sprite, and isEnabled is toggled off and on so NGUI's button
	/// re-applies the sprite while ending up enabled.
	/// </summary>
	private void SetImage(UIImageButton button, string spriteName){
		button.normalSprite = spriteName;
		button.pressedSprite = spriteName;
		button.hoverSprite = spriteName;
		button.isEnabled = false;
		button.isEnabled = true;
	}

	/// <summary>
	/// Enabling or disabling both stop the mask tween and collapse the mask. The cooldown label
	/// shows only while the button is disabled, and the label's scale and colour tweens run only
	/// while it is enabled.
	/// </summary>
	private void EnableRushButton(bool enabled){
		RushButton.collider.enabled = enabled;
		RushLabel.color = enabled ? RushLabelColorOn : RushLabelColorOff;
		if(mRushMaskTweenScale != null){
			mRushMaskTweenScale.enabled = false;
		}
		Vector3 scale = RushDepthMask.localScale;
		scale.y = 0;
		RushDepthMask.localScale = scale;
		if(RushCooldownLabel != null){
			RushCooldownLabel.gameObject.SetActive(!enabled);
		}
		if(RushLabelTweenScale != null){
			RushLabelTweenScale.enabled = enabled;
		}
		if(RushLabelTweenColor != null){
			RushLabelTweenColor.enabled = enabled;
		}
	}
}
