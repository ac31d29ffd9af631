/*
 * Slides a target downward: Play keeps x and z, tweens local y to -1200 over the given duration,
 * and passes the base class's listener and method name to the tween as its finish callback.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIAnimationSlideOutD:BaseUIAnimation
    {
        public UIAnimationSlideOutD (GameObject target):base(target)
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
            // Ends at y = -1200 and stays there. UIBasePanel resets the position only after the
            // hide completes.
            endPos.y = -1200;

            // No start position is set, so the motion begins from wherever the target is now.
            TweenPosition tweenPos = TweenPosition.Begin(mTarget, duration, endPos);
            tweenPos.eventReceiver = mEventListener;
            tweenPos.callWhenFinished = mEventMethodName;
        }
    }
}
