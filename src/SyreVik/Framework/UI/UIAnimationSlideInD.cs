/*
 * Show animation that drops the target below the screen and tweens it back up to where it was,
 * keeping x and z.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIAnimationSlideInD:BaseUIAnimation
    {
        public UIAnimationSlideInD (GameObject target):base(target)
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
            Vector3 startPos   = originalPos;
            // The start y scales with screen height: on a 768-pixel-high screen it becomes -(768 +
            // 300) = -1068 in local units.
            startPos.y = -(Screen.height + 300f);
            mTarget.transform.localPosition = startPos;

            TweenPosition tweenPos = TweenPosition.Begin(mTarget, duration, originalPos);
            tweenPos.eventReceiver = mEventListener;
            tweenPos.callWhenFinished = mEventMethodName;
        }
    }
}
