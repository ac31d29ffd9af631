using UnityEngine;
using RunForMoney;

public class GameInfoPanelTopRight : UIBasePanel {
	public UISprite NorthArrow;

	private Quaternion mTargetQuat = Quaternion.identity;

	private void Awake(){
		GameManager.Instance.RegisterEvent(GameEvent.GAME_INFO_RESET, this, ResetNorthArrow);
		GameManager.Instance.RegisterEvent(GameEvent.GAME_INFO_REFRESH_NORTH_ARROW, this, RefreshNorthArrow);
	}

	private void Update(){
		// Each frame closes 20% of the remaining turn, so the speed depends on frame rate.
		NorthArrow.transform.rotation = Quaternion.Slerp(NorthArrow.transform.rotation, mTargetQuat, 0.2f);
	}

	private void OnDestroy(){
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_INFO_RESET, this);
		GameManager.Instance.UnRegisterEvent(GameEvent.GAME_INFO_REFRESH_NORTH_ARROW, this);
	}

	private void RefreshNorthArrow(){
		MovableDirection direction = GameManager.Instance.Character.Direction;
		// Each direction step is a quarter turn. For example, an int value of 1 gives -270°, the
		// same as +90°.
		mTargetQuat = Quaternion.Euler(0, 0, (4 - (int)direction) * -90f);
	}

	private void ResetNorthArrow(){
		// This snaps at once as well as resetting the target, so the arrow does not slerp back
		// from its old heading.
		NorthArrow.transform.localEulerAngles = Vector3.zero;
		mTargetQuat = Quaternion.identity;
	}
}
