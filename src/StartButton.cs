/*
 * Draws a bottom-centered Start button; clicking it activates the assigned transition's object and
 * then hides the button.
 */
using UnityEngine;
using SyreVik.Transition;

public class StartButton : MonoBehaviour
{
  public EMTransition transition;
  
  private bool isButtonVisible = true;
  
  void Awake()
  {
  }
    
  void OnGUI()
  {
    if (!isButtonVisible)
      return;
    
    if (GUI.Button(new Rect(Screen.width / 2 - 80, Screen.height - 80, 160, 40), "Start"))
    {
      // With no transition assigned, the click is ignored and the button stays.
      if (transition)
      {
        transition.gameObject.SetActive(true);
        isButtonVisible = false;
      }
    }
  }
}
