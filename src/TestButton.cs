/*
 * A debug overlay drawn with immediate-mode GUI on every GUI event until it is hidden. Its buttons
 * add money, clear PlayerPrefs, and stop the game before loading the stage select scene. Other
 * buttons call static methods on Java classes through AndroidJavaClass to show an alert, sign in,
 * submit a fixed score and open a leaderboard.
 */
using UnityEngine;
using System;
using RunForMoney;

public class TestButton : MonoBehaviour {
    private string mMapId = String.Empty;
    /// <summary>
    /// Once the hide button clears this flag, nothing sets it again, so the overlay stays hidden
    /// while this component lives.
    /// </summary>
    private bool mShow = true;
	// Use this for initialization
	void Start () {
        name = "TestButton";
	}

    void OnGUI()
    {
        if (!mShow)
        {
            return;
        }

        GUI.color = Color.black;
        // GUI.TextField returns the edited text, so it must be assigned back each time to keep
        // what the user typed.
        mMapId = GUI.TextField(new Rect(0, 0, 80, 30), mMapId);
        if(GUI.Button(new Rect(0, 120, 120, 60), "Hide Test Button")) {
            mShow = false;
        }
        if (GUI.Button(new Rect(100, 0, 80, 30), "Add Money"))
        {
            PlayerData.Money += 10000000;
        }
        if (GUI.Button(new Rect(180, 0, 80, 30), "delete prefs"))
        {
            PlayerPrefs.DeleteAll();
        }
        if (GUI.Button(new Rect(260, 0, 80, 30), "android back"))
        {
            // The game manager is stopped before the scene changes.
            GameManager.Instance.Stop();
            // Loading by name requires the scene to be listed in the build settings.
            Application.LoadLevel("StageSelectScene");
        }
        if (GUI.Button(new Rect(0, 90, 80, 30), "Show alert"))
        {
            ShowAlertBox("test", "nononooon");
        }
        if (GUI.Button(new Rect(0, 150, 80, 30), "Sign in"))
        {
            SignInGooglePlus();
        }
        if (GUI.Button(new Rect(0, 180, 80, 30), "Submit score"))
        {
            SubmitScore(300000);
        }
        if (GUI.Button(new Rect(0, 210, 80, 30), "Show leaderboard"))
        {
            ShowLeaderboard();
        }
    }

    public static void ShowAlertBox(string title, string message)
    {
        // AndroidJavaClass works only in an Android player. The using block releases the Java
        // class reference after the call.
        using (AndroidJavaClass cls_Alert = new AndroidJavaClass("com.syrevik.Project3dMaze.Alert"))
        {
            // Title and message are passed in that order as the Java method's two string
            // arguments.
            cls_Alert.CallStatic("showAlert", new object[] { title, message });
        }
    }

    public static void SignInGooglePlus()
    {
        using (AndroidJavaClass cls_GameServicesManager = new AndroidJavaClass("com.syrevik.Project3dMaze.GameServicesManager"))
        {
            cls_GameServicesManager.CallStatic("signIn");
        }
    }

    public static void SubmitScore(long score)
    {
        using (AndroidJavaClass cls_GameServicesManager = new AndroidJavaClass("com.syrevik.Project3dMaze.GameServicesManager"))
        {
            // The score is passed as a long, so the static Java method receives a 64-bit value,
            // such as the 300000 sent by the overlay.
            cls_GameServicesManager.CallStatic("submitScore", new object[] { score });
        }
    }

    public static void ShowLeaderboard()
    {
        using (AndroidJavaClass cls_GameServicesManager = new AndroidJavaClass("com.syrevik.Project3dMaze.GameServicesManager"))
        {
            cls_GameServicesManager.CallStatic("showLeaderboard");
        }
    }
}
