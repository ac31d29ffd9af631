/*
 * Builds anchors backed by NGUI's UIAnchor component. CreateAnchor makes a new root GameObject
 * named after the anchor and attaches a UIAnchor bound to the given camera. It sets the
 * component's side by passing the same name through GetSide. The caller (UIAnchorCreator) then
 * parents the returned transform to the camera.
 */
using UnityEngine;

namespace RunForMoney
{
    public class UIAnchorNGUI : UIBaseAnchor
    {
        public override Transform CreateAnchor(string anchorName, Camera targetCamera)
        {
            GameObject newAnchorGameObject = new GameObject(anchorName);
            UIAnchor anchorManager = newAnchorGameObject.AddComponent<UIAnchor>();
            anchorManager.side = GetSide(anchorName);
            anchorManager.uiCamera = targetCamera;
            return newAnchorGameObject.transform;
        }

        /// <summary>
        /// Maps the nine anchor names (the same strings as UIAnchorName) to NGUI sides by exact,
        /// case-sensitive comparison. CenterLeft and CenterRight become Left and Right. Any other
        /// name, such as "anchortop", falls through to Center.
        /// </summary>
        public UIAnchor.Side GetSide(string anchorName)
        {
            UIAnchor.Side side = UIAnchor.Side.Center;
            if (anchorName == "AnchorBottom")
            {
                side = UIAnchor.Side.Bottom;
            }
            else if (anchorName == "AnchorBottomLeft")
            {
                side = UIAnchor.Side.BottomLeft;
            }
            else if (anchorName == "AnchorBottomRight")
            {
                side = UIAnchor.Side.BottomRight;
            }
            else if (anchorName == "AnchorCenter")
            {
                side = UIAnchor.Side.Center;
            }
            else if (anchorName == "AnchorCenterLeft")
            {
                side = UIAnchor.Side.Left;
            }
            else if (anchorName == "AnchorCenterRight")
            {
                side = UIAnchor.Side.Right;
            }
            else if (anchorName == "AnchorTop")
            {
                side = UIAnchor.Side.Top;
            }
            else if (anchorName == "AnchorTopLeft")
            {
                side = UIAnchor.Side.TopLeft;
            }
            else if (anchorName == "AnchorTopRight")
            {
                side = UIAnchor.Side.TopRight;
            }
            return side;
        }
    }
}
