namespace SyreVik.Framework.UI
{
    /// <summary>
    /// The framework's name for RunForMoney's anchor creator, which already takes any framework
    /// UIBaseAnchor.
    /// </summary>
    public class UIAnchorCreator : RunForMoney.UIAnchorCreator
    {
        public UIAnchorCreator (string defaultCameraName, UIBaseAnchor baseAnchor):base(defaultCameraName, baseAnchor)
        {
        }
    }
}
