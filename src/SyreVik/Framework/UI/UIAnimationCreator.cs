/*
 * Factory that turns a panel's show or hide setting into a concrete animation bound to a target
 * object. The enum type of the first argument picks the overload.
 */
using UnityEngine;

namespace SyreVik.Framework.UI
{
    public class UIAnimationCreator
    {
        public UIAnimationCreator ()
        {
        }

        /// <summary>
        /// Returns null for NONE and for any show type without a branch here, so callers must
        /// null-check the result before calling SetEventListener and Play, as UIBasePanel does.
        /// </summary>
        public static BaseUIAnimation Create(UIShowAnimationType type, GameObject target)
        {
            BaseUIAnimation anim = null;

            if (type == UIShowAnimationType.GROW)
            {
                anim = new UIAnimationGrow(target);
            }
            else if (type == UIShowAnimationType.SLIDE_IN_R)
            {
                anim = new UIAnimationSlideInR(target);
            }
            else if (type == UIShowAnimationType.SLIDE_IN_L)
            {
                anim = new UIAnimationSlideInL(target);
            }
            else if (type == UIShowAnimationType.SLIDE_IN_D)
            {
                anim = new UIAnimationSlideInD(target);
            }
            
            return anim;
        }

        /// <summary>
        /// Hide counterpart: SHRINK and the three slide-outs are handled, and every other value
        /// yields null.
        /// </summary>
        public static BaseUIAnimation Create(UIHideAnimationType type, GameObject target)
        {
            BaseUIAnimation anim = null;

            if (type == UIHideAnimationType.SHRINK)
            {
                anim = new UIAnimationShrink(target);
            }
            else if (type == UIHideAnimationType.SLIDE_OUT_R)
            {
                anim = new UIAnimationSlideOutR(target);
            }
            else if (type == UIHideAnimationType.SLIDE_OUT_L)
            {
                anim = new UIAnimationSlideOutL(target);
            }
            else if (type == UIHideAnimationType.SLIDE_OUT_D)
            {
                anim = new UIAnimationSlideOutD(target);
            }

            return anim;
        }
    }
}
