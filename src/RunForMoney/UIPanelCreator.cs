/*
 * Loads a panel prefab from Resources/UIPrefabs by name, instantiates it inactive and returns its
 * UIBasePanel component. It returns null when no prefab is found.
 */
using UnityEngine;
using System;

namespace RunForMoney
{
    public class UIPanelCreator
    {
        public static UIBasePanel Create(string panelName)
        {
            string prefabPath = "UIPrefabs/" + panelName;
            // Returns null if no prefab exists at Resources/UIPrefabs/<name>.
            UnityEngine.Object prefab = Resources.Load(prefabPath);
            if (prefab == null)
            {
                return null;
            }
            GameObject newPanelObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
            // Deactivated so it stays hidden until UIBasePanel.Show activates it. Awake may
            // already have run if the prefab was saved active.
            newPanelObject.SetActive(false);
            // GetComponent checks only the instance's root object.
            return newPanelObject.GetComponent<UIBasePanel>();
        }
    }
}
