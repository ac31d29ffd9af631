/*
 * Names of the nine anchor positions. They match the strings UIAnchorNGUI.GetSide compares
 * against, so each one selects its NGUI side, and any other string gives Center.
 */
using UnityEngine;

namespace TalnoRa.Framework.UI
{
    public class UIAnchorName
    {
        public const string BOTTOM = "AnchorBottom";
        public const string BOTTOM_LEFT = "AnchorBottomLeft";
        public const string BOTTOM_RIGHT = "AnchorBottomRight";
        public const string CENTER = "AnchorCenter";
        public const string CENTER_LEFT = "AnchorCenterLeft";
        public const string CENTER_RIGHT = "AnchorCenterRight";
        public const string TOP = "AnchorTop";
        public const string TOP_LEFT = "AnchorTopLeft";
        public const string TOP_RIGHT = "AnchorTopRight";
    }
}
