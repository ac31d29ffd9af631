using System.Collections;
using UnityEngine;

namespace SyreVik.Transition
{
    /// <summary>
    /// Screen transition that plays each time its object is activated. It sends OnTransitionStart
    /// to its own object, covers the screen over duration seconds, then sends OnTransitionComplete.
    /// </summary>
    public class EMTransition : MonoBehaviour
    {
        public float duration = 1f;

        /// <summary>
        /// How far the transition has gone, 0 at the start and 1 when complete.
        /// </summary>
        private float mProgress;

        private void OnEnable()
        {
            mProgress = 0f;
            gameObject.SendMessage("OnTransitionStart");
            StartCoroutine(PlayTransition());
        }

        private IEnumerator PlayTransition()
        {
            while (mProgress < 1f)
            {
                yield return null;
                mProgress = Mathf.Clamp01(mProgress + Time.deltaTime / duration);
            }

            gameObject.SendMessage("OnTransitionComplete");
        }
    }
}
