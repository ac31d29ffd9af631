using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIPanelCreator
    {
        public UIPanelCreator ()
        {
        }

        public static UIBasePanel Create(string panelName)
        {
            // The path is relative to a Resources folder: "Shop" loads "UIPrefabs/Shop". A missing
            // prefab, or one without a UIBasePanel, yields null.
            string filePath = "UIPrefabs/" + panelName;
            Object prefab = Resources.Load(filePath);
            if(prefab == null)
            {
                return null;
            }
            GameObject panelObj = GameObject.Instantiate(prefab) as GameObject;
            panelObj.SetActive(false);

            return panelObj.GetComponent<UIBasePanel>();
        }
    }
}
