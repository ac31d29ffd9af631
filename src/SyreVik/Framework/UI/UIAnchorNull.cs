/*
 * Fallback anchor factory that ignores both the name and the camera: it logs a warning and returns
 * a fresh, bare GameObject with a fixed name on every call.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIAnchorNull:UIBaseAnchor
    {
        public UIAnchorNull ()
        {
        }

        public override Transform CreateAnchor(string anchorName, Camera targetCamera)
        {
            Debug.LogWarning("Warning: UIAnchorNull CreateAnchor method is called");
            GameObject anchorObj = new GameObject("UIAnchorNullObject");
            return anchorObj.transform;
        }
    }
}
