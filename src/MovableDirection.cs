/// <summary>
/// Clockwise from NORTH, one step per quarter turn: a direction's int value times 90 is the yaw.
/// NORTH is one row up the map (index less MazeWidth), EAST one column right.
/// </summary>
public enum MovableDirection
{
    NORTH,
    EAST,
    SOUTH,
    WEST,
    DIRECTION_COUNT
}
