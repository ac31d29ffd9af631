/*
 * Base for enemy AI states: OnUpdate returns the state to run next, and OnEnter records which
 * state was active before.
 */
using UnityEngine;

public abstract class AiState {
	public AiStateEnum StateName;
	protected AiStateEnum mPreviousState;
	public Enemy Enemy;

	public abstract AiStateEnum OnUpdate(Enemy enemy);

	public AiState(AiStateEnum stateName) {
		StateName = stateName;
	}

	public virtual void OnEnter(Enemy enemy, AiStateEnum previousState) {
		mPreviousState = previousState;
	}

	public virtual void OnExit(Enemy enemy) {
	}
}
