/*
 * Runs the wandering enemy state: a moving enemy keeps this state, a visible target switches to
 * chasing, and otherwise one A* step toward MovingTarget is taken, idling when no step exists.
 */
using RunForMoney;

public class AiStateWandering : AiState {
    public AiStateWandering(AiStateEnum stateName) : base(stateName) { }

    public override AiStateEnum OnUpdate(Enemy enemy) {
        if (enemy.IsMoving) {
            return StateName;
        }
        if (enemy.IsTargetVisible()) {
            return AiStateEnum.CHASING;
        }
        Maze maze = GameManager.Instance.Maze;
        MovableDirection nextStep = PathFinder.AStar.FindNextStepNode(maze, enemy.CurrentNodeIndex, enemy.MovingTarget);
        if (nextStep == MovableDirection.DIRECTION_COUNT) {
            return AiStateEnum.IDLE;
        }
        // Directions form a four-value cycle: facing 0 with step 3 gives 3, a left turn; a
        // difference of -1 also turns left, and any other mismatch turns right.
        if (nextStep == enemy.Direction) {
            enemy.MoveForward();
        } else if (nextStep - enemy.Direction == -1 || 
            nextStep - enemy.Direction == 3){
            enemy.TurnLeft();
        } else {
            enemy.TurnRight();
        }
        return StateName;
    }
}
