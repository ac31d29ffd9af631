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
        public float progress;

        private void OnEnable()
        {
            progress = 0f;
            gameObject.SendMessage("OnTransitionStart");
            StartCoroutine(PlayTransition());
        }

        private IEnumerator PlayTransition()
        {
            while (progress < 1f)
            {
                yield return null;
                progress = Mathf.Clamp01(progress + Time.deltaTime / duration);
            }

            gameObject.SendMessage("OnTransitionComplete");
        }
    }
}
