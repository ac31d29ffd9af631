using UnityEngine;

/// <summary>
/// GetSide matches these strings by value, so the copy in SyreVik.Framework must keep exactly the
/// same text.
/// </summary>
public class UIAnchorName
{
    public const string BOTTOM       = "AnchorBottom";
    public const string BOTTOM_LEFT  = "AnchorBottomLeft";
    public const string BOTTOM_RIGHT = "AnchorBottomRight";
    public const string CENTER       = "AnchorCenter";
    public const string CENTER_LEFT  = "AnchorCenterLeft";
    public const string CENTER_RIGHT = "AnchorCenterRight";
    public const string TOP          = "AnchorTop";
    public const string TOP_LEFT     = "AnchorTopLeft";
    public const string TOP_RIGHT    = "AnchorTopRight";
}
