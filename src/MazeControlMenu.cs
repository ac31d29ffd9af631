/*
 * Turns touches on the maze controls into GameManager events. A click on a named button sends the
 * matching event. With CheckGesture on, pressing the "stick" records the start point and disables
 * the collider, so that Update can follow the drag. Update moves the stick sprite and sends
 * straight or turn events depending on which button NGUI reports as hovered. Turns fire only while
 * the character is not moving, and only after TURNING_EVENT_DELAY has passed. When the touch ends,
 * the state resets and the collider is turned back on.
 */
using UnityEngine;
using RunForMoney;

public partial class MazeControlMenu : MonoBehaviour {
	/// <summary>
	/// Half-ranges of stick sprite travel from its centre, in local units.
	/// </summary>
	private const float MAX_STICK_X = 90f;
	private const float MAX_STICK_Y = 30f;
	private const float TURNING_EVENT_DELAY = 0.15f;
	
	public string ButtonName = string.Empty;
	public bool CheckGesture = false;
	public UISprite StickSprite;

	private Vector3 mTouchStartPos = Vector3.zero;
	private bool mIsPressed = false;
	private float mTurningTimer = 0f;
	private bool mForwardPressed = false;

	/// <summary>
	/// Only "go_straight" reacts to both press and release; "stick" reacts only to the press, and
	/// its release is handled in Update.
	/// </summary>
	private void OnPress(bool pressed){
		if(ButtonName.Equals("go_straight")){
			if(pressed){
				GameManager.Instance.SendMessage(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_ON);
			}else{
				GameManager.Instance.SendMessage(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_OFF);
			}
		}else if(pressed && ButtonName.Equals("stick")){
			mIsPressed = true;
			GetTouchPos(out mTouchStartPos);
			// The collider stays off until Update sees the touch end.
			collider.enabled = false;
		}
	}

	private void Update(){
		if(!CheckGesture){
			return;
		}
		Vector3 touchPos;
		// When GetTouchPos reports no touch, the else branch clears the drag, stops straight
		// movement and recentres the stick.
		if(GetTouchPos(out touchPos)){
			if(mIsPressed){
				if(StickSprite != null){
					// The drag offset is clamped per axis, so a drag of 120 right and 10 up puts
					// the sprite at (90, 10).
					float x = Mathf.Clamp(touchPos.x-mTouchStartPos.x, -MAX_STICK_X, MAX_STICK_X);
					float y = Mathf.Clamp(touchPos.y-mTouchStartPos.y, -MAX_STICK_Y, MAX_STICK_Y);
					StickSprite.transform.localPosition = new Vector3(x, y, 0f);
				}
				// With nothing hovered, straight movement stops, and the turn state is left as it
				// is.
				if(UICamera.hoveredObject == null){
					GameManager.Instance.SendMessage(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_OFF);
					return;
				}
				string name = UICamera.hoveredObject.name;
				if(name.Equals("Left Button")){
					GameManager.Instance.SendMessage(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_OFF);
					if(GameManager.Instance.Character.IsMoving){
						return;
					}
					// mTurningTimer starts at 0 and is reset at each turn. A turn at 1.00 s blocks
					// another until after 1.15 s, so a touch at 1.10 s is ignored and one at 1.16
					// s fires.
					if(Time.time-mTurningTimer > TURNING_EVENT_DELAY){
						// mForwardPressed is set when the straight button was hovered first. It
						// turns a left or right turn into the combined forward event, and it is
						// cleared once that event is sent.
						if(mForwardPressed){
							GameManager.Instance.SendMessage(GameEvent.CHARACTER_LEFT_FORWARD);
						}else{
							GameManager.Instance.SendMessage(GameEvent.CHARACTER_TURN_LEFT);
						}
						mTurningTimer = Time.time;
						mForwardPressed = false;
					}
				}else if(name.Equals("Right Button")){
					GameManager.Instance.SendMessage(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_OFF);
					if(GameManager.Instance.Character.IsMoving){
						return;
					}
					if(Time.time-mTurningTimer > TURNING_EVENT_DELAY){
						if(mForwardPressed){
							GameManager.Instance.SendMessage(GameEvent.CHARACTER_RIGHT_FORWARD);
						}else{
							GameManager.Instance.SendMessage(GameEvent.CHARACTER_TURN_RIGHT);
						}
						mTurningTimer = Time.time;
						mForwardPressed = false;
					}
				}else if(name.Equals("Straight Button")){
					GameManager.Instance.SendMessage(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_ON);
					mForwardPressed = true;
				}else{
					GameManager.Instance.SendMessage(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_OFF);
				}
			}
		}else{
			mIsPressed = false;
			GameManager.Instance.SendMessage(GameEvent.MAZE_CONTROL_STRAIGHT_PRESS_OFF);
			if(StickSprite != null){
				StickSprite.transform.localPosition = Vector3.zero;
			}
			mForwardPressed = false;
			collider.enabled = true;
		}
	}

	/// <summary>
	/// Clicks are ignored while paused, and a ButtonName that matches none of the branches does
	/// nothing.
	/// </summary>
	private void OnClick(){
		if(GameManager.Instance.State == GameManager.GameState.PAUSE){
			return;
		}
		if(ButtonName.Length > 0){
			if(ButtonName.Equals("go_straight")){
				GameManager.Instance.SendMessage(GameEvent.CHARACTER_MOVE_FORWARD);
			}else if(ButtonName.Equals("rush")){
				GameManager.Instance.SendMessage(GameEvent.CHARACTER_RUSH);
			}else if(ButtonName.Equals("turn_left")){
				GameManager.Instance.SendMessage(GameEvent.CHARACTER_TURN_LEFT);
			}else if(ButtonName.Equals("turn_right")){
				GameManager.Instance.SendMessage(GameEvent.CHARACTER_TURN_RIGHT);
			}else if(ButtonName.Equals("hide")){
				GameManager.Instance.SendMessage(GameEvent.CHARACTER_HIDE);
			}else if(ButtonName.Equals("map")){
				// The in-game map can only be opened before the game starts.
				if(GameManager.Instance.State != GameManager.GameState.PRE_GAME){
					return;
				}
				GameManager.Instance.SendMessage(GameEvent.PRE_GAME_SHOW_IN_GAME_MAP);
			}else if(ButtonName.Equals("resume")){
				AudioPlayer.Instance.PlayAudio("button");
				GameManager.Instance.SendMessage(GameEvent.PRE_GAME_HIDE);
				// Resuming from the pre-game screen shows the control panel that matches the
				// chosen control setting.
				if(GameManager.Instance.ControlSetting == StageInfo.ControlSetting.BUTTON){
					UIManager.Instance.ShowPanel("PanelMazeControlOld", "AnchorBottom");
				}else{
					UIManager.Instance.ShowPanel("PanelMazeControlNew", "AnchorBottom");
				}
			}
		}
	}
}
