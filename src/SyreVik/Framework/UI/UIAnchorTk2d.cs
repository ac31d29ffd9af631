/*
 * Builds 2D Toolkit anchor objects. CreateAnchor makes a GameObject named after the anchor, adds a
 * tk2dCameraAnchor bound to the given camera, sets its anchor point from GetSide and places it at
 * a fixed local depth. UIManager's Awake installs this class as the default anchor factory.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    /// <summary>
    /// UIManager AnchorObject creator
    /// </summary>
    public class UIAnchorTk2d:UIBaseAnchor
    {
        public UIAnchorTk2d ()
        {
        }

        public override Transform CreateAnchor(string anchorName, Camera targetCamera)
        {
            GameObject anchorObj            = new GameObject(anchorName);
            tk2dCameraAnchor cameraAnchor   = anchorObj.AddComponent<tk2dCameraAnchor>();

            cameraAnchor.AnchorCamera     = targetCamera;
            cameraAnchor.AnchorPoint      = GetSide(anchorName);

            // The position is built from zero, so x and y are 0 and only z is set, to 10.
            Vector3 anchorPos = Vector3.zero;
            anchorPos.z = 10f;
            cameraAnchor.transform.localPosition = anchorPos;

            return anchorObj.transform;
        }

        /// <summary>
        /// Uses the same name-to-position table as the NGUI version, expressed as tk2d anchor
        /// points: the Bottom names become Lower*, the Center names Middle*, and the Top names
        /// Upper*. Unmatched or null names return MiddleCenter.
        /// </summary>
        public tk2dBaseSprite.Anchor GetSide(string anchorName)
        {
            tk2dBaseSprite.Anchor side = tk2dBaseSprite.Anchor.MiddleCenter;
            
            if (anchorName == UIAnchorName.BOTTOM)
            {
                side = tk2dBaseSprite.Anchor.LowerCenter;
            }
            else if (anchorName == UIAnchorName.BOTTOM_LEFT)
            {
                side = tk2dBaseSprite.Anchor.LowerLeft;
            }
            else if (anchorName == UIAnchorName.BOTTOM_RIGHT)
            {
                side = tk2dBaseSprite.Anchor.LowerRight;
            }
            else if (anchorName == UIAnchorName.CENTER)
            {
                side = tk2dBaseSprite.Anchor.MiddleCenter;
            }
            else if (anchorName == UIAnchorName.CENTER_LEFT)
            {
                side = tk2dBaseSprite.Anchor.MiddleLeft;
            }
            else if (anchorName == UIAnchorName.CENTER_RIGHT)
            {
                side = tk2dBaseSprite.Anchor.MiddleRight;
            }
            else if (anchorName == UIAnchorName.TOP)
            {
                side = tk2dBaseSprite.Anchor.UpperCenter;
            }
            else if (anchorName == UIAnchorName.TOP_LEFT)
            {
                side = tk2dBaseSprite.Anchor.UpperLeft;
            }
            else if (anchorName == UIAnchorName.TOP_RIGHT)
            {
                side = tk2dBaseSprite.Anchor.UpperRight;
            }

            return side;
        }
    }
}
