using RunForMoney;

/// <summary>
/// The hunter lost sight of the player: it walks as a wandering hunter does, towards the node
/// where the player was last seen, chases again on seeing the player, and goes idle there or when
/// no step exists.
/// </summary>
public class AiStateLostTarget : AiStateWandering {
	public AiStateLostTarget(AiStateEnum stateName) : base(stateName) {
	}

	public override void OnEnter(Enemy enemy, AiStateEnum previousState) {
		base.OnEnter(enemy, previousState);
		// Entered on the update that the player went out of view, so the player's node now is
		// where it was last seen.
		enemy.MovingTarget = GameManager.Instance.Character.CurrentNodeIndex;
	}
}
