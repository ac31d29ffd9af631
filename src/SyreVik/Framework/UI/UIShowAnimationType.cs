namespace SyreVik.Framework.UI
{
    /// <summary>
    /// How a panel comes in; NONE shows it at once.
    /// </summary>
    public enum UIShowAnimationType
    {
        NONE,
        GROW,
        SLIDE_IN_R,
        SLIDE_IN_L,
        SLIDE_IN_D,
    }
}
