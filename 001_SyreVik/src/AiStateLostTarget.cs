using PathFinder;
using RunForMoney;

/// <summary>
/// The hunter lost sight of the player: it heads for the node where the player was last seen,
/// chases again on seeing the player, and goes idle there or when no step exists.
/// </summary>
public class AiStateLostTarget : AiState {
	public AiStateLostTarget(AiStateEnum stateName) : base(stateName) {
	}

	public override void OnEnter(Enemy enemy, AiStateEnum previousState) {
		base.OnEnter(enemy, previousState);
		// Entered on the update that the player went out of view, so the player's node now is
		// where it was last seen.
		enemy.MovingTarget = GameManager.Instance.Character.CurrentNodeIndex;
	}

	public override AiStateEnum OnUpdate(Enemy enemy) {
		if (enemy.IsMoving) {
			return StateName;
		}

		if (enemy.IsTargetVisible()) {
			return AiStateEnum.CHASING;
		}

		Maze maze = GameManager.Instance.Maze;
		MovableDirection nextDirection = AStar.FindNextStepNode(maze, enemy.CurrentNodeIndex, enemy.MovingTarget);
		// DIRECTION_COUNT means the hunter is there or no step exists.
		if (nextDirection == MovableDirection.DIRECTION_COUNT) {
			return AiStateEnum.IDLE;
		}

		if (nextDirection == enemy.Direction) {
			enemy.MoveForward();
		} else if (((int)nextDirection) - ((int)enemy.Direction) == -1 || ((int)nextDirection) - ((int)enemy.Direction) == 3) {
			enemy.TurnLeft();
		} else {
			enemy.TurnRight();
		}

		return StateName;
	}
}
