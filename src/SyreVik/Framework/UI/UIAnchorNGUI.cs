/*
 * Builds NGUI anchor objects for the panel system. CreateAnchor makes a GameObject named after the
 * anchor, adds an NGUI UIAnchor pointed at the given camera, and takes the side from GetSide,
 * which turns one of the UIAnchorName strings into the matching NGUI side.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    /// <summary>
    /// UIManager AnchorObject creator
    /// </summary>
    public class UIAnchorNGUI:UIBaseAnchor
    {
        public UIAnchorNGUI ()
        {
        }

        /// <summary>
        /// Each call creates a new GameObject with no parent. Nothing is cached, so repeated calls
        /// with the same name give separate anchors.
        /// </summary>
        public override Transform CreateAnchor(string anchorName, Camera targetCamera)
        {
            GameObject anchorObj = new GameObject(anchorName);
            UIAnchor uiAnchor    = anchorObj.AddComponent<UIAnchor>();
            uiAnchor.side        = GetSide(anchorName);
            uiAnchor.uiCamera    = targetCamera;

            return anchorObj.transform;
        }

        /// <summary>
        /// Matches by exact string value, and any name outside the nine constants, null included,
        /// falls through to Center. The CENTER_LEFT and CENTER_RIGHT names map to NGUI's plain Left
        /// and Right sides.
        /// </summary>
        public UIAnchor.Side GetSide(string anchorName)
        {
            UIAnchor.Side side = UIAnchor.Side.Center;
            
            if (anchorName == UIAnchorName.BOTTOM)
            {
                side = UIAnchor.Side.Bottom;
            }
            else if (anchorName == UIAnchorName.BOTTOM_LEFT)
            {
                side = UIAnchor.Side.BottomLeft;
            }
            else if (anchorName == UIAnchorName.BOTTOM_RIGHT)
            {
                side = UIAnchor.Side.BottomRight;
            }
            else if (anchorName == UIAnchorName.CENTER)
            {
                side = UIAnchor.Side.Center;
            }
            else if (anchorName == UIAnchorName.CENTER_LEFT)
            {
                side = UIAnchor.Side.Left;
            }
            else if (anchorName == UIAnchorName.CENTER_RIGHT)
            {
                side = UIAnchor.Side.Right;
            }
            else if (anchorName == UIAnchorName.TOP)
            {
                side = UIAnchor.Side.Top;
            }
            else if (anchorName == UIAnchorName.TOP_LEFT)
            {
                side = UIAnchor.Side.TopLeft;
            }
            else if (anchorName == UIAnchorName.TOP_RIGHT)
            {
                side = UIAnchor.Side.TopRight;
            }

            return side;
        }
    }
}
