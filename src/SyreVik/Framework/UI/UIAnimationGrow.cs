/*
 * Show animation that pops the target in from 30% size. It snaps the x and y scale to 0.3, then
 * tweens to (1,1,1) over the given duration and hands the stored listener and method name to the
 * tween so the owner is told when it finishes.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIAnimationGrow:BaseUIAnimation
    {
        public UIAnimationGrow (GameObject target):base(target)
        {
        }
        
        public override void Play (float duration)
        {
            if(mTarget == null)
            {
                Debug.LogWarning("Play UIAnimation failed. target is null.");
                return;
            }

            mTarget.transform.localScale = new Vector3(0.3f, 0.3f, 1f);
            
            TweenScale tweenScale = TweenScale.Begin(mTarget, duration, new Vector3(1f, 1f, 1f));
            tweenScale.eventReceiver  = mEventListener;
            tweenScale.callWhenFinished = mEventMethodName;
        }
    }
}
