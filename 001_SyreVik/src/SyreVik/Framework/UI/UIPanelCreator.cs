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
            // The path is relative to a Resources folder: "Shop" loads "UIPrefabs/Shop". A prefab
            // without a UIBasePanel yields null.
            string filePath = "UIPrefabs/" + panelName;
            GameObject panelObj = GameObject.Instantiate(Resources.Load(filePath)) as GameObject;
            panelObj.SetActive(false);

            UIBasePanel panelBase = panelObj.GetComponent<UIBasePanel>();
            return panelBase;
        }
    }
}
