/*
 * Holds the default camera name and anchor strategy that UIManager.Init passes to UIAnchorCreator.
 */
namespace RunForMoney
{
    public class UISettings
    {
        public string DefaultCameraName { get; set; }

        public UIBaseAnchor DefaultBaseAnchor;
    }
}
