/// <summary>
/// Stage count settings kept as static fields shared across the game.
/// </summary>
public class GameDefine {
    public static int STAGE_COUNT_PER_STYLE = 6;
    public static int TOTAL_STAGE_COUNT = 6;
    public static int NEW_STAGE_BEGIN = 5;
}
