namespace SyreVik.Framework.UI
{
    /// <summary>
    /// How a panel goes out; NONE hides it at once.
    /// </summary>
    public enum UIHideAnimationType
    {
        NONE,
        SHRINK,
        SLIDE_OUT_R,
        SLIDE_OUT_L,
        SLIDE_OUT_D,
    }
}
