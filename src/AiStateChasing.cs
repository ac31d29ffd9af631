/*
 * Chasing state: on entry it marks the enemy as rushing, shows its warning and broadcasts
 * chasing-on, and it undoes all three on exit. Each update, after a one-second pause, it ends the
 * round if the target is caught, drops to idle if the character hides, and otherwise moves the
 * enemy one node along the A* path.
 */
using UnityEngine;
using PathFinder;
using RunForMoney;

public class AiStateChasing : AiState {
	private const float CHASING_PREPARATION_TIME = 1.0f;
	private float mEnterTime;

	public AiStateChasing(AiStateEnum stateName) : base(stateName) {
	}

	public override void OnEnter(Enemy enemy, AiStateEnum previousState) {
		base.OnEnter(enemy, previousState);
		enemy.IsRushing = true;
		enemy.Warning(true);
		mEnterTime = Time.time;
		GameManager.Instance.SendMessage(GameEvent.ENEMY_CHASING_ON);
	}

	public override void OnExit(Enemy enemy) {
		base.OnExit(enemy);
		enemy.IsRushing = false;
		enemy.Warning(false);
		GameManager.Instance.SendMessage(GameEvent.ENEMY_CHASING_OFF);
	}

	public override AiStateEnum OnUpdate(Enemy enemy) {
		// For the first second after entering, the enemy holds still, so the warning shows before
		// any movement.
		if (Time.time - mEnterTime < CHASING_PREPARATION_TIME) {
			return StateName;
		}

		enemy.Warning(false);

		if (enemy.IsTargetCaught()) {
			GameManager.Instance.Pause();
			UIManager.Instance.ShowPanel("PanelCutScene", "AnchorTopRight");
			GameManager.Instance.SendMessage(GameEvent.CUT_SCENE_LOSE);
			return AiStateEnum.WAITING;
		}

		Character character = GameManager.Instance.Character;
		if (character.IsHiding) {
			return AiStateEnum.IDLE;
		}

		if (enemy.IsMoving) {
			return StateName;
		}

		if (!enemy.IsTargetVisible()) {
			return AiStateEnum.LOST_TARGET;
		}

		Maze maze = GameManager.Instance.Maze;
		MovableDirection nextDirection = AStar.FindNextStepNode(maze, enemy.CurrentNodeIndex, character.CurrentNodeIndex);
		// DIRECTION_COUNT is treated as a no-step result, so the enemy waits this frame.
		if (nextDirection == MovableDirection.DIRECTION_COUNT) {
			return StateName;
		}

		if (nextDirection == enemy.Direction) {
			enemy.MoveForward();
		} else if (nextDirection - enemy.Direction == -1 || nextDirection - enemy.Direction == 3) {
			enemy.TurnLeft();
		} else {
			enemy.TurnRight();
		}

		return StateName;
	}
}
