/*
 * Fallback strategy for when no anchor strategy is given: each call logs a warning and returns a
 * bare new GameObject. It ignores the requested name and camera.
 */
using UnityEngine;

namespace RunForMoney
{
    public class UIAnchorNull : UIBaseAnchor
    {
        public override Transform CreateAnchor(string anchorName, Camera targetCamera)
        {
            Debug.LogWarning("Warning: UIAnchorNull CreateAnchor method is called");
            GameObject nullAnchorObject = new GameObject("UIAnchorNullObject");
            return nullAnchorObject.transform;
        }
    }
}
