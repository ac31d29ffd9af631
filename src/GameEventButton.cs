using UnityEngine;
using RunForMoney;

/// <summary>
/// Sends its event on click, for buttons whose views listen through GameManager (tutorial page
/// next, previous and close; TV page close and links).
/// </summary>
public class GameEventButton : MonoBehaviour {
	public GameEvent Event;

	void OnClick()
	{
		GameManager.Instance.SendMessage(Event);
	}
}
