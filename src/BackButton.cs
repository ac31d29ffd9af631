/*
 * When clicked with a non-empty BackSceneName, sends GAME_STOP to the game manager and then loads
 * that scene.
 */
using UnityEngine;
using RunForMoney;

public class BackButton : MonoBehaviour
{
	public string BackSceneName;
	
	void OnClick()
	{		
		// An empty name makes the button do nothing, so the game is not stopped and no scene load
		// is attempted.
		if (BackSceneName.Length <= 0)
			return;
		
		GameManager.Instance.SendMessage(GameEvent.GAME_STOP);
		Application.LoadLevel(BackSceneName);
	}
}
