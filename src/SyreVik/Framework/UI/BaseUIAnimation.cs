using UnityEngine;

namespace SyreVik.Framework.UI
{
    /// <summary>
    /// A show or hide animation on one target. When it ends, the method named by
    /// SetEventListener is sent to the listener object.
    /// </summary>
    public abstract class BaseUIAnimation
    {
        protected GameObject mTarget;
        protected GameObject mEventListener;
        protected string     mEventMethodName;

        public BaseUIAnimation (GameObject target)
        {
            mTarget = target;
        }

        public void SetEventListener (GameObject listener, string methodName)
        {
            mEventListener   = listener;
            mEventMethodName = methodName;
        }

        public abstract void Play (float duration);
    }
}
