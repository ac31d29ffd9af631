/*
 * Hide animation that, unlike the slide-ins, does not jump first. It tweens from the current
 * position to local x = -650 with y and z unchanged and leaves the target there, so UIBasePanel's
 * ResetTransform restores it after the finish callback.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIAnimationSlideOutL:BaseUIAnimation
    {
        public UIAnimationSlideOutL (GameObject target):base(target)
        {
        }
        
        public override void Play (float duration)
        {
            if(mTarget == null)
            {
                Debug.LogWarning("Play UIAnimation failed. target is null.");
                return;
            }

            Vector3 originalPos = mTarget.transform.localPosition;
            Vector3 endPos   = originalPos;
            endPos.x = -650;

            TweenPosition tweenPos = TweenPosition.Begin(mTarget, duration, endPos);
            tweenPos.eventReceiver = mEventListener;
            tweenPos.callWhenFinished = mEventMethodName;
        }
    }
}
