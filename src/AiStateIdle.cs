/*
 * Idle state: it waits while the enemy finishes moving and switches to chasing as soon as the
 * target is visible. After more than one second, it picks a random movable node and starts
 * wandering.
 */
using UnityEngine;
using PathFinder;
using RunForMoney;

public class AiStateIdle : AiState {
	private const float IDLE_TIME = 1.0f;
	private float mEnterTime;

	public AiStateIdle(AiStateEnum stateName) : base(stateName) {
	}

	public override void OnEnter(Enemy enemy, AiStateEnum previousState) {
		base.OnEnter(enemy, previousState);
		mEnterTime = Time.time;
	}

	public override AiStateEnum OnUpdate(Enemy enemy) {
		if (enemy.IsMoving) {
			return StateName;
		}

		if (enemy.IsTargetVisible()) {
	    return AiStateEnum.CHASING;
		}

		if (Time.time - mEnterTime > IDLE_TIME) {
			enemy.MovingTarget = GameManager.Instance.Maze.GetRandomMovableNode();
			return AiStateEnum.WANDERING;
		}

		return StateName;
	}
}
