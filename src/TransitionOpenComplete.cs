/*
 * Transition completion handler that does nothing.
 */
using UnityEngine;

public class TransitionOpenComplete : MonoBehaviour
{
  void OnTransitionComplete()
  {
  }
}
