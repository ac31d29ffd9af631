using UnityEngine;
using System;

namespace RunForMoney
{
    public class UIPanelCreator
    {
        public static UIBasePanel Create(string panelName)
        {
            string prefabPath = "UIPrefabs/" + panelName;
            // Instantiate throws if no prefab exists at Resources/UIPrefabs/<name>.
            GameObject newPanelObject = UnityEngine.Object.Instantiate(Resources.Load(prefabPath)) as GameObject;
            newPanelObject.SetActive(false);
            // Returns null unless the prefab root carries a UIBasePanel.
            UIBasePanel basePanel = newPanelObject.GetComponent<UIBasePanel>();
            return basePanel;
        }
    }
}
