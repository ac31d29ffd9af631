/*
 * A persistent singleton that caches UI panels by name and shows them under named anchors. Init
 * must run first: it builds the anchor creator from the settings and creates the UIDisableZone
 * child, where hidden panels are parked. ShowPanel gets the anchor from UIAnchorCreator and gets
 * the panel from the cache or from UIPanelCreator, then calls the panel's Show. HidePanel and
 * IsPanelOpen only consult the cache. After each scene load, parked panels are destroyed and the
 * cache is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RunForMoney
{
    public class UIManager : MonoBehaviour
    {
        private const string UI_DISABLE_ZONE = "UIDisableZone";

        private UIAnchorCreator mAnchorCreator;
        /// <summary>
        /// Keyed by panel name. A prefab that fails to load is cached as null under its name, so
        /// later ShowPanel calls return that null without loading again.
        /// </summary>
        private Dictionary<string, UIBasePanel> mPanels;
        private UISettings mSetting;
        private Transform mDisableZone;
        public Transform DisableZone { get { return mDisableZone; } }

        public void Init(UISettings settings)
        {
            if (settings == null)
            {
                Debug.LogError("Init UIManager setting is null! Initialization is failed");
                return;
            }
            mAnchorCreator = new UIAnchorCreator(settings.DefaultCameraName, settings.DefaultBaseAnchor);

            mDisableZone = new GameObject(UI_DISABLE_ZONE).transform;
            // The zone is a child of the manager, so it survives scene loads together with the
            // object that Awake marks DontDestroyOnLoad.
            mDisableZone.parent = gameObject.transform;

            if (mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>();
            }
        }

        private static UIManager sInstance = null;
        /// <summary>
        /// Creates a host GameObject lazily. AddComponent runs Awake at once, which registers the
        /// instance and keeps it across scenes. Init is still needed before ShowPanel does
        /// anything.
        /// </summary>
        public static UIManager Instance
        {
            get
            {
                if (sInstance == null)
                {
                    GameObject obj = new GameObject("UIManager");
                    sInstance = obj.AddComponent<UIManager>();
                }
                return sInstance;
            }
        }

        private void Start()
        {
        }

        /// <summary>
        /// Destroys only the panels parked in the disable zone, but clears the whole cache. Panels
        /// still under anchors are therefore forgotten, and the next ShowPanel loads a fresh copy.
        /// </summary>
        private void OnLevelWasLoaded(int level)
        {
            if (mPanels != null)
            {
                foreach(Transform child in DisableZone)
                {
                    Destroy(child.gameObject);
                }
                mPanels.Clear();
            }
        }

        private void AddPanelToContainer(string panelName, UIBasePanel targetPanel)
        {
            if (mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>();
            }
            // For a duplicate name, the first cached panel is kept.
            if (!mPanels.ContainsKey(panelName))
            {
                mPanels.Add(panelName, targetPanel);
            }
        }

        private UIBasePanel GetPanel(string panelName)
        {
            if (mPanels == null)
            {
                mPanels = new Dictionary<string, UIBasePanel>();
            }
            UIBasePanel foundPanel = null;
            if (mPanels.ContainsKey(panelName))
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

        public void ShowPanel(string panelName, string anchorName)
        {
            ShowPanel(panelName, anchorName, null);
        }

        public void ShowPanel(string panelName, string anchorName, object data)
        {
            // Until Init has succeeded there is no anchor creator, and the call does nothing
            // without logging.
            if (mAnchorCreator == null)
            {
                return;
            }
            Transform anchorObject = null;
            UIBasePanel targetPanel = null;
            // The anchor is always looked up under the default camera from the settings.
            anchorObject = mAnchorCreator.GetAnchor(anchorName);
            // A newly created panel is inactive and has no parent, so Show moves it under the
            // anchor.
            targetPanel = GetPanel(panelName);

            if (anchorObject != null && targetPanel != null)
            {
                targetPanel.Show(anchorObject, data);
            }
            else
            {
                Debug.LogError("UIManager ShowPanel Error! anchorObject or targetPanel is null!");
                Debug.LogError("anchorObject = " + anchorObject);
                Debug.LogError("targetPanel = " + targetPanel);
            }
        }

        public void HidePanel(string panelName)
        {
            if (mPanels == null)
            {
                return;
            }
            // Names that were never shown are ignored.
            if (!mPanels.ContainsKey(panelName))
            {
                return;
            }
            UIBasePanel panel = mPanels[panelName];
            if (panel != null)
            {
                panel.Hide();
            }
        }

        public bool IsPanelOpen(string panelName)
        {
            if (mPanels == null)
            {
                return false;
            }
            if (!mPanels.ContainsKey(panelName))
            {
                return false;
            }
            UIBasePanel panel = mPanels[panelName];
            if (panel != null)
            {
                // Reads the panel's own active flag, so a panel under an inactive anchor still
                // counts as open.
                return panel.gameObject.activeSelf;
            }
            return false;
        }

        void Awake()
        {
            // A second UIManager, for example one placed in a loaded scene, destroys itself; the
            // first instance and its cache are kept.
            if (sInstance != null && sInstance != this)
            {
                Destroy(gameObject);
            }
            else
            {
                sInstance = this;
                DontDestroyOnLoad(gameObject);
            }
        }
	}
}
