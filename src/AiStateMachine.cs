/*
 * Unity component that drives the enemy's AI. Start builds one instance of each of the five states
 * and enters idle. Update runs only while the game is playing and asks the current state which
 * state should run next.
 */
using System.Collections.Generic;
using UnityEngine;
using RunForMoney;

public class AiStateMachine : MonoBehaviour {
  public Enemy Holder;

	private AiState mCurrentState;
	private Dictionary<AiStateEnum, AiState> mStates;

	private void Start() {
		mStates = new Dictionary<AiStateEnum, AiState>();
		mStates.Add(AiStateEnum.IDLE, new AiStateIdle(AiStateEnum.IDLE));
		mStates.Add(AiStateEnum.WANDERING, new AiStateWandering(AiStateEnum.WANDERING));
		mStates.Add(AiStateEnum.CHASING, new AiStateChasing(AiStateEnum.CHASING));
		mStates.Add(AiStateEnum.WAITING, new AiStateWaiting(AiStateEnum.WAITING));
		mStates.Add(AiStateEnum.LOST_TARGET, new AiStateLostTarget(AiStateEnum.LOST_TARGET));

		mCurrentState = mStates[AiStateEnum.IDLE];
		mCurrentState.OnEnter(Holder, AiStateEnum.IDLE);
	}

	private void Update() {
		if (GameManager.Instance.State != GameManager.GameState.PLAYING) {
			return;
		}

		AiStateEnum nextState = mCurrentState.OnUpdate(Holder);
		// On a change, OnExit runs on the old state before OnEnter runs on the new one, and the
		// new state receives the old state's name.
		if (nextState != mCurrentState.StateName) {
			AiStateEnum prevState = mCurrentState.StateName;
			mCurrentState.OnExit(Holder);
			mCurrentState = mStates[nextState];
			mCurrentState.OnEnter(Holder, prevState);
		}
	}
}
