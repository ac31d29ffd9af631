/*
 * Hide animation that snaps the target to unit scale and tweens every axis to zero over the
 * duration, leaving it invisible. UIBasePanel undoes the zero scale in ResetTransform once the
 * finish callback arrives.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIAnimationShrink:BaseUIAnimation
    {
        public UIAnimationShrink (GameObject target):base(target)
        {
        }
        
        public override void Play (float duration)
        {
            if(mTarget == null)
            {
                Debug.LogWarning("Play UIAnimation failed. target is null.");
                return;
            }

            mTarget.transform.localScale = new Vector3(1f, 1f, 1f);
            
            TweenScale tweenScale = TweenScale.Begin(mTarget,duration,new Vector3(0f,0f,0f));
            tweenScale.eventReceiver = mEventListener;
            tweenScale.callWhenFinished = mEventMethodName;
        }
    }
}
