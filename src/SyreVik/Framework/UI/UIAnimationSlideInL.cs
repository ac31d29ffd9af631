/*
 * Show animation that moves the target to local x = -300, keeping y and z, then tweens it back to
 * its saved position over the duration and tells the stored listener on completion.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIAnimationSlideInL:BaseUIAnimation
    {
        public UIAnimationSlideInL (GameObject target):base(target)
        {
        }
        
        public override void Play (float duration)
        {
            if(mTarget == null)
            {
                Debug.LogWarning("Play UIAnimation failed. target is null.");
                return;
            }

            // Read before the move so the tween's end point is the panel's resting place.
            Vector3 originalPos = mTarget.transform.localPosition;
            Vector3 startPos   = originalPos;
            startPos.x = -300;
            mTarget.transform.localPosition = startPos;

            TweenPosition tweenPos = TweenPosition.Begin(mTarget, duration, originalPos);
            tweenPos.eventReceiver = mEventListener;
            tweenPos.callWhenFinished = mEventMethodName;
        }
    }
}
