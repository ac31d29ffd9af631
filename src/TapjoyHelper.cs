using UnityEngine;

/// <summary>
/// Persistent singleton. Awake keeps the first instance across scene loads and destroys any later
/// copy.
/// </summary>
public class TapjoyHelper : MonoBehaviour {
    private static TapjoyHelper sInstance = null;
    public static TapjoyHelper Instance {
        get {
            // Creating the object runs Awake on it, which registers it and marks it
            // DontDestroyOnLoad.
            if (sInstance == null) {
                GameObject obj = new GameObject("TapjoyHelper");
                sInstance = obj.AddComponent<TapjoyHelper>();
            }
            return sInstance;
        }
    }

    #region Tapjoy SDK
    public void Connect()
    {
        Debug.Log("Tapjoy requestConnect");
		
		if(Application.platform == RuntimePlatform.Android) {
			// Android
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// iPhone
		}
    }

    public void ShowOffers()
	{
    }
	
	// TAPJOYCONNECT DELEGATE METHODS -START
	// Connect notification success
	public void TapjoyConnectSuccess(string message)
	{
		Debug.Log("HandleTapjoyConnectSuccess");
	}
	// Connect notification error
	public void TapjoyConnectFail(string message)
	{
		Debug.Log("HandleTapjoyConnectFailed");
	}
	// TAPJOYCONNECT DELEGATE METHODS -END
	
	// TAP POINTS METHODS -START
	// The new total points as a string from TJC server (if using OS supplied currency)
	public void TapPointsLoaded(string points) {
		Debug.Log("HandleGetTapPointsSucceeded: " + points);
	}
	
	// The error if get tap points failed
	public void TapPointsLoadedError(string message) {
		Debug.Log("HandleGetTapPointsFailed" + message);
	}
	
	// The new total points as a string from TJC server (if using OS supplied currency)
	public void TapPointsSpent(string points) {
		Debug.Log("HandleSpendTapPointsSucceeded: " + points);
	}
	
	// The error if spend tap points failed
	public void TapPointsSpendError(string message) {
		Debug.Log("HandleSpendTapPointsFailed " + message);
	}
	
	// The awarded total points as a string from TJC server (if using OS supplied currency)
	public void TapPointsAwarded(string points) {
		Debug.Log("HandleAwardTapPointsSucceeded " + points);
	}
	
	// The error if awarded tap points failed
	public void TapPointsAwardError(string message) {
		Debug.Log("HandleAwardTapPointsFailed");
	}
	// TAP POINTS METHODS -END
	
	// CURRENCY METHODS -START
	// The awarded currency as a string from Tapjoy web orders server (if using web orders)
	public void CurrencyEarned(string points) {
		Debug.Log("CurrencyEarned" + points);
	}
    // CURRENCY METHODS -END

    public void ConvertCurrencyToMoney(string points)
    {
        Debug.Log("TapjoyHelper:Receive Currency {" + points + "} from Tapjoy");
        // int.Parse throws on non-numeric text or on a value outside int range, and then Money is
        // unchanged. "250" adds 250 and "-50" subtracts 50.
        PlayerData.Money += int.Parse(points);
    }

    #endregion

    #region Unity method
    void Awake()
    {
        // Destroy is deferred to the end of the frame, so a duplicate still finishes the current
        // frame.
        if (sInstance != null && sInstance != this)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            sInstance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    #endregion
}
