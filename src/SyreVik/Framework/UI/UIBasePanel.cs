/*
 * Base component for every UI panel, driving its show and hide life cycle. Show reparents the
 * panel under an anchor, activates it, and runs the OnShow hooks plus an optional show animation
 * and auto-hide timer. Hide either plays a hide animation and finishes in HideAnimationEnd, or
 * parks the panel under UIManager's DisableZone and deactivates it at once. The animated target's
 * position and scale are captured in Awake and restored after each animation, since the animations
 * leave it moved or scaled.
 */
using System.Collections;
using UnityEngine;

namespace SyreVik.Framework.UI
{
	public abstract class UIBasePanel : MonoBehaviour 
    {
        public GameObject    AnimationTarget;
        public UIShowAnimationType ShowAnimationType;
        public float               ShowAnimationDuration = 0.5f;
        public UIHideAnimationType HideAnimationType;
        public float               HideAnimationDuration = 0.5f;

        /// <summary>
        /// Resting transform of AnimationTarget, captured once in Awake. It stays at zero when
        /// there is no target.
        /// </summary>
        protected Vector3 mOriginalPosition;
        protected Vector3 mOriginalScale;

        /// <summary>
        /// Anchor from the last Show(parent, data). It is kept after Hide so that Show(data) can
        /// reopen the panel in the same place.
        /// </summary>
        private Transform mParent;

        public bool  UseAutoHide;
        public float AutoHideSec;

        private void Awake()
        {
            if (AnimationTarget != null)
            {
                mOriginalPosition = AnimationTarget.gameObject.transform.localPosition;
                mOriginalScale    = AnimationTarget.gameObject.transform.localScale;
            }

            OnAwake();
        }

        public bool IsShow()
        {
            return gameObject.activeSelf;
        }

        /// <summary>
        /// Reopen path for a panel that UIManager has already placed once. It does nothing if the
        /// panel is already active.
        /// </summary>
        public void Show(object data)
        {
            if (mParent == null)
            {
                Debug.LogWarning("Can't Show panel since parent is null. please show Panel through UIManager.");
                return;
            }

            if (gameObject.activeSelf)
            {
                return;
            }

            Show(mParent, data);
        }

        /// <summary>
        /// Unlike Show(data), this has no active check, so calling it on an open panel re-runs
        /// OnShow and the show animation. Assigning Transform.parent keeps the world position, so
        /// the local position, rotation and scale are saved first and written back to keep the
        /// panel's local layout under the new anchor.
        /// </summary>
        public void Show(Transform parent, object data)
        {
            Vector3 localPos = gameObject.transform.localPosition;
            Vector3 localRot = gameObject.transform.localEulerAngles;
            Vector3 localScale = gameObject.transform.localScale;
            
            gameObject.transform.parent = parent;
            gameObject.transform.localPosition = localPos;
            gameObject.transform.localEulerAngles = localRot;
            gameObject.transform.localScale = localScale;
            
            mParent = parent;
            gameObject.SetActive(true);
            OnShow(data);

            OnShowAnimationStart();

            if (AnimationTarget != null && ShowAnimationType != UIShowAnimationType.NONE)
            {
                BaseUIAnimation anim = UIAnimationCreator.Create(ShowAnimationType, AnimationTarget);
                if (anim != null)
                {
                    // The method name string must match ShowAnimationEnd exactly, because that is
                    // how the finish callback finds this private method.
                    anim.SetEventListener(this.gameObject, "ShowAnimationEnd");
                    anim.Play(ShowAnimationDuration);
                }
            }

            if (UseAutoHide)
            {
                // With AutoHideSec at 2 and both durations at their 0.5 default, Hide runs 2 + 0.5
                // + 0.5 = 3 seconds after Show.
                StartCoroutine(AutoHide(AutoHideSec + ShowAnimationDuration + HideAnimationDuration));
            }
        }

        private void ShowAnimationEnd()
        {
            ResetTransform();
            OnShowAnimationEnd();
        }

        protected IEnumerator AutoHide(float inSec)
        {
            yield return new WaitForSeconds(inSec);
            Hide();
        }

        /// <summary>
        /// With an animation, the panel stays active under its anchor until HideAnimationEnd, and
        /// OnHide runs only then. Without one, the panel is parked and OnHide runs before this
        /// returns.
        /// </summary>
        public void Hide()
        {
            OnHideAnimationStart();
            
            if (AnimationTarget != null && HideAnimationType != UIHideAnimationType.NONE)
            {
                BaseUIAnimation anim = UIAnimationCreator.Create(HideAnimationType, AnimationTarget);
                if (anim != null)
                {
                    anim.SetEventListener(this.gameObject, "HideAnimationEnd");
                    anim.Play(HideAnimationDuration);
                }
            }
            else
            {
                Vector3 localPos = gameObject.transform.localPosition;
                Vector3 localRot = gameObject.transform.localEulerAngles;
                Vector3 localScale = gameObject.transform.localScale;
                
                gameObject.transform.parent = GameManager.GetFramework<UIManager>().DisableZone;
                gameObject.transform.localPosition = localPos;
                gameObject.transform.localEulerAngles = localRot;
                gameObject.transform.localScale = localScale;
                
                // Deactivating the object also stops its running coroutines, including a pending
                // AutoHide.
                gameObject.SetActive(false);
                OnHide();
            }
        }

        /// <summary>
        /// Finish callback for the hide tween: parks the panel under DisableZone, undoes the
        /// animation's scale or position change, deactivates the panel, then calls OnHide before
        /// OnHideAnimationEnd.
        /// </summary>
        private void HideAnimationEnd()
        {
            Vector3 localPos = gameObject.transform.localPosition;
            Vector3 localRot = gameObject.transform.localEulerAngles;
            Vector3 localScale = gameObject.transform.localScale;
            
            gameObject.transform.parent = GameManager.GetFramework<UIManager>().DisableZone;
            gameObject.transform.localPosition = localPos;
            gameObject.transform.localEulerAngles = localRot;
            gameObject.transform.localScale = localScale;
            
            ResetTransform();
            gameObject.SetActive(false);
            OnHide();
            OnHideAnimationEnd();
        }

        private void ResetTransform()
        {
            if (AnimationTarget == null)
            {
                return;
            }

            AnimationTarget.gameObject.transform.localPosition = mOriginalPosition;
            AnimationTarget.gameObject.transform.localScale    = mOriginalScale;
        }

        protected UIBasePanel OpenPanel(string panelName, string anchorName)
        {
            return OpenPanel(panelName, anchorName, null);
        }

        protected UIBasePanel OpenPanel(string panelName, string anchorName, object data)
        {
            return GameManager.GetFramework<UIManager>().ShowPanel(panelName, anchorName, data);
        }

        protected void HidePanel(string panelName)
        {
            GameManager.GetFramework<UIManager>().HidePanel(panelName);
        }

        protected virtual void OnAwake(){}
        protected virtual void OnShow(object data){}
        protected virtual void OnShowAnimationStart(){}
        protected virtual void OnShowAnimationEnd(){}
        protected virtual void OnHide(){}
        protected virtual void OnHideAnimationStart(){}
        protected virtual void OnHideAnimationEnd(){}
	}
}
