/*
 * Finds a named anchor transform under a camera that is chosen by name, and creates the anchor
 * when it is missing. The constructor stores an anchor strategy and puts a UIAnchorNull in its
 * place when given null. GetAnchor first resolves the camera, then looks for an existing child
 * with the anchor's name. It asks the strategy for a new anchor only when none exists, then
 * parents that anchor to the camera and resets its local transform.
 */
using UnityEngine;
using System;

namespace RunForMoney
{
    public class UIAnchorCreator
    {
        private const string DEFAULT_UI_CAMERA = "Camera";

        private SyreVik.Framework.UI.UIBaseAnchor mAnchor;

        private string mDefaultCameraName = DEFAULT_UI_CAMERA;

        public UIAnchorCreator(string defaultCameraName, SyreVik.Framework.UI.UIBaseAnchor baseAnchor)
        {
            if (baseAnchor == null)
            {
                Debug.LogError("UIAnchorCreator initialization error! base anchor is null");
                mAnchor = new UIAnchorNull();
            }
            else
            {
                mAnchor = baseAnchor;
            }
            // The "Camera" default is always overwritten, so passing null leaves the name null,
            // and GetAnchor(name) then matches no camera.
            mDefaultCameraName = defaultCameraName;
        }

        public Transform GetAnchor(string anchorName)
        {
            return GetAnchor(anchorName, mDefaultCameraName);
        }

        public Transform GetAnchor(string anchorName, string cameraName)
        {
            Camera foundCamera = null;
            // Camera.allCameras lists only enabled cameras. The loop does not break, so if two
            // cameras share the name, the last match wins.
            foreach (Camera camera in Camera.allCameras)
            {
                if (camera.name.Equals(cameraName))
                {
                    foundCamera = camera;
                }
            }

            Transform foundAnchor = null;
            if (foundCamera != null)
            {
                // Searches only the camera's direct children; a name containing slashes is read as
                // a path.
                foundAnchor = foundCamera.transform.FindChild(anchorName);
                if (foundAnchor == null)
                {
                    foundAnchor = mAnchor.CreateAnchor(anchorName, foundCamera);
                    // Setting parent keeps the world transform, which is why the local scale and
                    // position are reset afterwards.
                    foundAnchor.parent = foundCamera.transform;
                    foundAnchor.localScale = Vector3.one;
                    // Zeroes x and y relative to the camera, while z takes the anchor's current
                    // world z.
                    Vector3 position = Vector3.zero;
                    position.z = foundAnchor.transform.position.z;
                    foundAnchor.localPosition = position;
                }
            }
            // Null when no enabled camera carries the requested name.
            return foundAnchor;
        }
    }
}
