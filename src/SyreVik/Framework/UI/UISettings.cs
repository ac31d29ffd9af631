/*
 * Holds the camera name and the anchor factory that UIManager hands to its anchor creator.
 * UIManager.Awake fills both before use.
 */
namespace SyreVik.Framework.UI
{
    public class UISettings
    {
        //-------------------------------------------------------------------------
        // Public members
        //-------------------------------------------------------------------------
        public string DefaultCameraName{get;set;}
        public UIBaseAnchor DefaultBaseAnchor;

        public UISettings ()
        {
        }
    }
}
