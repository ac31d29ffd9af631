/*
 * Central panel registry and entry point for showing UI. Panels are loaded lazily by name through
 * UIPanelCreator, cached in a name-to-panel dictionary, and shown under anchors from an anchor
 * creator that Awake builds with the tk2d factory. Hidden panels are parked under a DisableZone
 * child of the manager; after a level load those parked objects are destroyed and the cache is
 * cleared. UIAnchorName holds the anchor names that callers pass in and that the GetSide mappings
 * compare against.
 */
using UnityEngine;
using System.Collections.Generic;
using SyreVik.Framework.UI;

namespace SyreVik.Framework
{
    /// <summary>
    /// Anchor names are matched as strings, and the anchor factories also use them as the
    /// GameObject names.
    /// </summary>
    public class UIAnchorName
    {
        public const string BOTTOM       = "AnchorBottom";
        public const string BOTTOM_LEFT  = "AnchorBottomLeft";
        public const string BOTTOM_RIGHT = "AnchorBottomRight";
        public const string CENTER       = "AnchorCenter";
        public const string CENTER_LEFT  = "AnchorCenterLeft";
        public const string CENTER_RIGHT = "AnchorCenterRight";
        public const string TOP          = "AnchorTop";
        public const string TOP_LEFT     = "AnchorTopLeft";
        public const string TOP_RIGHT    = "AnchorTopRight";
    }

	public class UIManager : GameFramework
    {
        private const string UI_DISABLE_ZONE = "UIDisableZone";

        private UIAnchorCreator mAnchorCreator;
        private Dictionary<string, UIBasePanel> mPanels;
        private UISettings mSetting;
        /// <summary>
        /// Parent for hidden panels. UIBasePanel reparents panels here on Hide, and
        /// OnLevelWasLoaded destroys everything under it.
        /// </summary>
        private Transform mDisableZone;

        //-------------------------------------------------------------------------
        // Public properties
        //-------------------------------------------------------------------------
        public Transform DisableZone
    	{
    		get
    		{
    			return mDisableZone;
    		}
    	}

        //-------------------------------------------------------------------------
        // MonoBehaviour
        //-------------------------------------------------------------------------
        void Awake()
    	{
            UISettings settings = new UISettings();
            settings.DefaultCameraName = "tk2dCamera";
            settings.DefaultBaseAnchor = new UIAnchorTk2d();

            mAnchorCreator = new UIAnchorCreator(settings.DefaultCameraName,settings.DefaultBaseAnchor);

            mDisableZone = new GameObject(UI_DISABLE_ZONE).transform;
            mDisableZone.parent = this.gameObject.transform;

            if(mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>(); 
            }
        }

        /// <summary>
        /// Only panels parked under DisableZone are destroyed, but the whole cache is cleared. A
        /// panel shown at load time is therefore no longer tracked, and the next GetPanel for its
        /// name loads a new instance.
        /// </summary>
        void OnLevelWasLoaded(int level)
        {
            if(mPanels != null)
            {
                foreach(Transform child in DisableZone)
                {
                    Destroy(child.gameObject);
                }

                mPanels.Clear();
            }
        }

        //-------------------------------------------------------------------------
        // Internal Process
        //-------------------------------------------------------------------------
        private void AddPanelToContainer(string panelName, UIBasePanel targetPanel)
        {
            if(mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>(); 
            }

            // A later add for the same key replaces the panel that was destroyed.
            mPanels[panelName] = targetPanel;
        }

        //-------------------------------------------------------------------------
        // Public methods
        //-------------------------------------------------------------------------
        public UIBasePanel GetPanel(string panelName)
    	{
            if(mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>(); 
            }

            // A destroyed panel compares equal to null under Unity's object equality, so a cached
            // entry whose object was destroyed is reloaded here. A failed load stores null, and
            // the next call tries the load again.
            UIBasePanel foundPanel = null;
            if(mPanels.ContainsKey(panelName) && mPanels[panelName] != null)
            {
                foundPanel = mPanels[panelName];
            }
            else
            {
                foundPanel = UIPanelCreator.Create(panelName);

                AddPanelToContainer(panelName, foundPanel);
            }
            return foundPanel;
        }

        public UIBasePanel ShowPanel(string panelName, string anchorName)
        {
            return ShowPanel(panelName, anchorName, null);
        }

        /// <summary>
        /// An unknown anchor name or a missing prefab logs errors but still returns whatever panel
        /// was found, which may exist without having been shown.
        /// </summary>
        public UIBasePanel ShowPanel(string panelName, string anchorName, object data)
        {
            if(mAnchorCreator == null)
            {
                Debug.LogError("mAnchorCreator is null");
                return null;
            }

            // The panel lookup runs whatever the anchor result, so a bad anchor name can still
            // load and cache the panel.
            Transform anchorObject  = mAnchorCreator.GetAnchor(anchorName);
            UIBasePanel targetPanel = GetPanel(panelName);

            if(anchorObject != null && targetPanel != null)
            {
                targetPanel.Show(anchorObject,data);
            }
            else
            {
                Debug.LogError("UIManager ShowPanel Error! anchorObject or targetPanel is null!");
                Debug.LogError("anchorObject = " + anchorObject);
                Debug.LogError("targetPanel = " + targetPanel);
            }

            return targetPanel;
        }

        /// <summary>
        /// Only panels already in the cache are hidden; an unknown name returns silently.
        /// </summary>
        public void HidePanel(string panelName)
    	{
            if(mPanels == null)
            {
                Debug.LogWarning("HidePanel: mPanels is null.");
                return;
            }

            if(!mPanels.ContainsKey(panelName))
            {
                return;
            }

            UIBasePanel panel = mPanels[panelName];
            if(panel != null)
            {
                panel.Hide();
            }
    	}

        /// <summary>
        /// True only for a cached, live panel whose own active flag is set.
        /// </summary>
        public bool IsPanelOpen(string panelName)
    	{
            if(mPanels == null)
            {
                return false;
            }

            if(!mPanels.ContainsKey(panelName))
            {
                return false;
            }

            UIBasePanel panel = mPanels[panelName];
            if(panel != null)
            {
                return panel.gameObject.activeSelf;
            }

            return false;
    	}

        /// <summary>
        /// Requires Awake to have run, since mAnchorCreator is only assigned there.
        /// </summary>
        public Transform GetAnchor(string anchorName)
        {
            return mAnchorCreator.GetAnchor(anchorName);
        }
	}
}
