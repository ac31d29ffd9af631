/*
 * Base class for panels that move between an anchor and UIManager's parking container. Show
 * reparents the panel only if it has no parent or is parked, then activates it and calls OnShow.
 * Hide always parks and deactivates the panel, then calls OnHide. Subclasses override the two
 * hooks.
 */
using UnityEngine;

namespace RunForMoney
{
    public abstract class UIBasePanel : MonoBehaviour
    {
        public void Show(Transform parent, object data)
        {
            // A panel already under some other parent stays there, so showing it at a different
            // anchor does not move it.
            if (gameObject.transform.parent == null || gameObject.transform.parent == UIManager.Instance.DisableZone)
            {
                // The local values are saved and restored because reparenting keeps world values,
                // and the panel should keep its prefab layout relative to the new parent.
                Vector3 localPosition = gameObject.transform.localPosition;
                Vector3 localEulerAngle = gameObject.transform.localEulerAngles;
                Vector3 localScale = gameObject.transform.localScale;
                gameObject.transform.parent = parent;
                gameObject.transform.localPosition = localPosition;
                gameObject.transform.localEulerAngles = localEulerAngle;
                gameObject.transform.localScale = localScale;
            }
            // The panel is activated first, so OnShow runs on an active object.
            gameObject.SetActive(true);
            OnShow(data);
        }

        public void Hide()
        {
            Vector3 localPosition = gameObject.transform.localPosition;
            Vector3 localEulerAngle = gameObject.transform.localEulerAngles;
            Vector3 localScale = gameObject.transform.localScale;
            // If UIManager.Init has not run, DisableZone is null and the panel becomes a scene
            // root object.
            gameObject.transform.parent = UIManager.Instance.DisableZone;
            gameObject.transform.localPosition = localPosition;
            gameObject.transform.localEulerAngles = localEulerAngle;
            gameObject.transform.localScale = localScale;
            gameObject.SetActive(false);
            // OnHide runs after deactivation.
            OnHide();
        }

        protected virtual void OnShow(object data)
        {

        }

        protected virtual void OnHide()
        {

        }
    }
}
