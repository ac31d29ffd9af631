/*
 * Component carrying the chosen stage, character and control scheme, kept alive across scene
 * loads.
 */
using UnityEngine;

public class StageInfo : MonoBehaviour {
    public enum ControlSetting {
        STICK, BUTTON
    }

    public int SelectedStage;
    public bool IsMaleChosen;
    public ControlSetting SelectedControl;

    void Start() {
        DontDestroyOnLoad(gameObject);
    }
}
