/// <summary>
/// The hunter's AI states; AiStateMachine holds one AiState for each.
/// </summary>
public enum AiStateEnum {
	IDLE,
	WANDERING,
	CHASING,
	WAITING,
	LOST_TARGET
}
