namespace RunForMoney
{
    /// <summary>
    /// Events carried by GameManager: listeners register for them with GameManager.RegisterEvent
    /// and GameManager.SendMessage calls them.
    /// </summary>
    public enum GameEvent
    {
        // Player moves and skills
        CHARACTER_INIT_POSITION,
        CHARACTER_MOVE_FORWARD,
        CHARACTER_TURN_LEFT,
        CHARACTER_TURN_RIGHT,
        CHARACTER_LEFT_FORWARD,
        CHARACTER_RIGHT_FORWARD,
        CHARACTER_RUSH,
        CHARACTER_HIDE,

        // Control panel
        MAZE_CONTROL_STRAIGHT_PRESS_ON,
        MAZE_CONTROL_STRAIGHT_PRESS_OFF,

        // Round flow
        PRE_GAME_SHOW,
        PRE_GAME_HIDE,
        PRE_GAME_SHOW_IN_GAME_MAP,
        GAME_START,
        GAME_PAUSE,
        GAME_RESUME,
        GAME_STOP,
        MAZE_RESTART,
        PAUSE_SHOW,
        PAUSE_HIDE,

        // Hunters
        ENEMY_CHASING_ON,
        ENEMY_CHASING_OFF,

        // Cut scenes
        CUT_SCENE_ENEMY_SPAWN,
        CUT_SCENE_ENEMY_SPAWN_HIDE,
        CUT_SCENE_WIN,
        CUT_SCENE_WIN_HIDE,
        CUT_SCENE_LOSE,
        CUT_SCENE_LOSE_HIDE,

        // In-game info panels
        GAME_INFO_RESET,
        GAME_INFO_REFRESH_NORTH_ARROW,
        GAME_INFO_REFRESH_REWARD,
        GAME_INFO_REFRESH_REWARD_PER_SECOND,
        GAME_INFO_TIME_ALERT_SHOW,
        GAME_INFO_WARNING_SHOW,
        GAME_INFO_WARNING_HIDE,

        // Tutorial and TV pages
        TUTORIAL_PAGE_NEXT,
        TUTORIAL_PAGE_PREV,
        TUTORIAL_PAGE_HIDE,
        TV_HIDE,
        LINK_TO_FUJI_TV,
        LINK_TO_VIDEOLAND,

        // Saved player data and stages
        PLAYER_DATA_MONEY_UPDATE,
        PLAYER_DATA_HIDE_LV_UPDATE,
        PLAYER_DATA_RUSH_LV_UPDATE,
        UNLOCK_PAGE_SUCCESS
    }
}
