/*
 * Persists money and the hide and rush levels in PlayerPrefs, and each setter broadcasts a
 * matching GameManager update event. Money defaults to 0 and both levels to 1 when nothing is
 * stored.
 */
using UnityEngine;
using RunForMoney;

public class PlayerData
{
    /// <summary>
    /// These strings are the saved PlayerPrefs keys; changing them would lose stored values.
    /// </summary>
    private const string MONEY = "MO";
    private const string HIDE = "HI";
    private const string RUSH = "RU";

    public static int Money 
    { 
        get
        {
            return PlayerPrefs.GetInt(MONEY, 0);
        }
        set
        {
            // The value is stored before the event is sent, so listeners that read Money see the
            // new value.
            PlayerPrefs.SetInt(MONEY, value);
            GameManager.Instance.SendMessage(GameEvent.PLAYER_DATA_MONEY_UPDATE);
        }
    }
    public static int HideLevel 
    { 
        get
        {
            return PlayerPrefs.GetInt(HIDE, 1);
        }
        set
        {
            PlayerPrefs.SetInt(HIDE, value);
            GameManager.Instance.SendMessage(GameEvent.PLAYER_DATA_HIDE_LV_UPDATE);
        }
    }
    public static int RushLevel 
    { 
        get
        {
            return PlayerPrefs.GetInt(RUSH, 1); 
        }
        set
        {
            PlayerPrefs.SetInt(RUSH, value);
            Debug.Log("update PlayerData RushLevel to " + value);
            GameManager.Instance.SendMessage(GameEvent.PLAYER_DATA_RUSH_LV_UPDATE); 
        }
    }
}
