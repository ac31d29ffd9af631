namespace SyreVik.Framework
{
    /// <summary>
    /// Events a game sends to its entry point.
    /// </summary>
    public enum EntryEvent
    {
        GAME_START,
        GAME_END,
    }
}
