/*
 * Slides a target off to the right: Play tweens local x to 650 over the given duration, leaves y
 * and z alone, and passes the base class's listener and method name on for the finish callback.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIAnimationSlideOutR:BaseUIAnimation
    {
        public UIAnimationSlideOutR (GameObject target):base(target)
        {
        }
        
        public override void Play (float duration)
        {
            // A null target returns before any tween is made, so no finish callback is sent.
            if(mTarget == null)
            {
                Debug.LogWarning("Play UIAnimation failed. target is null.");
                return;
            }

            Vector3 originalPos = mTarget.transform.localPosition;
            Vector3 endPos   = originalPos;
            // Ends at x = 650, the same offset SlideInR starts from. UIBasePanel restores the
            // position after hiding.
            endPos.x = 650;

            TweenPosition tweenPos = TweenPosition.Begin(mTarget, duration, endPos);
            tweenPos.eventReceiver = mEventListener;
            tweenPos.callWhenFinished = mEventMethodName;
        }
    }
}
