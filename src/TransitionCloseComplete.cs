/*
 * Loads the "Demo (Change Scene)" level when the transition completes; the start handler does
 * nothing.
 */
using UnityEngine;

public class TransitionCloseComplete : MonoBehaviour
{
  void OnTransitionStart()
  {
  }
  
  void OnTransitionComplete()
  {
    Application.LoadLevel("Demo (Change Scene)");
  }
}
