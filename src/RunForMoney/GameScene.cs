using UnityEngine;
using System.Collections.Generic;
using SyreVik.Transition;

namespace RunForMoney
{
    /// <summary>
    /// The game scene: what the scene file would hold. Built while the scene loads, so Awake runs
    /// after Build returns and every field wired here is already set.
    /// </summary>
    public class GameScene
    {
        // The countdown clip's events, one a second; the first fires a second after Play.
        private static readonly string[] sCountdownSteps = {
            "Show10", "Show9", "Show8", "Show7", "Show6", "Show5", "Show4", "Show3", "Show2", "Show1",
            "ShowStart", "CountingDone"
        };

        private static readonly string[] sCountdownNumbers = {
            "number10", "number09", "number08", "number07", "number06", "number05", "number04",
            "number03", "number02", "number01", "number_start"
        };

        public static void Build(int stage, bool isMale, StageInfo.ControlSetting control)
        {
            // UI root with the NGUI camera; anchors and panels are made under the camera by name.
            GameObject uiRoot = new GameObject("UI Root");
            uiRoot.AddComponent<UIRoot>();
            GameObject uiCamera = GameResources.Child(uiRoot, "Camera");
            uiCamera.AddComponent<Camera>().orthographic = true;
            uiCamera.AddComponent<UICamera>();
            uiCamera.AddComponent<CameraScaler>();
            // The manager outlives the scene; it is set up again only after everything was reset.
            if( UIManager.Instance.DisableZone == null )
            {
                UIManager.Instance.Init(new UISettings { DefaultCameraName = "Camera", DefaultBaseAnchor = new UIAnchorNGUI() });
            }

            // The camera the framework UIManager anchors its panels to.
            new GameObject("tk2dCamera").AddComponent<Camera>().orthographic = true;
            // The 3D view, whose field of view GameManager.SetFov fits to the screen.
            new GameObject("Main Camera").AddComponent<Camera>();

            GameObject maze = new GameObject("Maze");
            maze.AddComponent<Maze>();
            maze.AddComponent<MazeLoader>();

            GameObject manager = new GameObject("GameManager");
            manager.AddComponent<GameManager>();
            manager.AddComponent<EnemyManager>();
            manager.AddComponent<RewardManager>();
            CountdownOverlay(manager);

            // The stage choice is carried across loads, so a later build updates the one kept.
            GameObject stageInfoObject = GameObject.Find("StageInfo");
            if( stageInfoObject == null )
            {
                stageInfoObject = new GameObject("StageInfo");
                stageInfoObject.AddComponent<StageInfo>();
            }
            StageInfo stageInfo = stageInfoObject.GetComponent<StageInfo>();
            stageInfo.SelectedStage = stage;
            stageInfo.IsMaleChosen = isMale;
            stageInfo.SelectedControl = control;

            GameResources.Button<PauseButton>(uiCamera, "PauseButton");
            // Leaves the in-game map and brings the control panel back.
            GameResources.Button<MazeControlMenu>(uiCamera, "MapResume").ButtonName = "resume";

            // Buttons of the menu scenes, kept here so each can be pressed.
            GameResources.Button<TvButton>(uiCamera, "TvButton");
            GameResources.Button<MailButton>(uiCamera, "MailButton").MailAddr = "support@example.com";
            GameResources.Button<BackButton>(uiCamera, "BackButton").BackSceneName = "StageSelectScene";
            GameResources.Button<TapjoyButton>(uiCamera, "TapjoyButton");
            new GameObject("TestButton").AddComponent<TestButton>();

            // The opening transition plays at once; the closing one waits for the start button.
            GameObject open = GameResources.Child(uiCamera, "TransitionOpen");
            open.AddComponent<EMTransition>();
            open.AddComponent<TransitionOpenComplete>();
            StartButton startButton = GameResources.Child(uiCamera, "StartButton").AddComponent<StartButton>();
            GameObject close = GameResources.Child(startButton.gameObject, "TransitionClose");
            startButton.transition = close.AddComponent<EMTransition>();
            close.AddComponent<TransitionCloseComplete>();
            close.SetActive(false);

            ToggleButtonGroup group = GameResources.Child(uiCamera, "ToggleButtonGroup").AddComponent<ToggleButtonGroup>();
            group.mButtons = new List<UIToggleButton>();
            for( int i = 1; i <= 3; ++i )
            {
                UIToggleButton toggle = GameResources.Button<UIToggleButton>(group.gameObject, "Toggle" + i);
                toggle.UniqueId = i;
                group.mButtons.Add(toggle);
            }

            ResolutionSwitchController resolution = GameResources.Child(uiRoot, "ResolutionSwitch").AddComponent<ResolutionSwitchController>();
            resolution.SDAtlasName = "GameAtlas";
            resolution.HDAtlasName = "GameAtlasHD";
            resolution.ReferenceAtlas = GameResources.Child(resolution.gameObject, "GameAtlas");
            resolution.ReferenceAtlas.AddComponent<UIAtlas>();
        }

        /// <summary>
        /// The countdown overlay, hidden until GameStartCounter.StartCounting: its default clip calls
        /// Show10 down to Show1, ShowStart and CountingDone a second apart, and each number is a
        /// sprite with its own animation.
        /// </summary>
        private static void CountdownOverlay(GameObject parent)
        {
            GameObject counter = GameResources.Child(parent, "GameStartCounter");
            counter.AddComponent<GameStartCounter>();
            AnimationClip clip = new AnimationClip();
            for( int i = 0; i < sCountdownSteps.Length; ++i )
            {
                clip.AddEvent(new AnimationEvent { time = i + 1, functionName = sCountdownSteps[i] });
            }
            Animation animation = counter.AddComponent<Animation>();
            animation.AddClip(clip, "countdown");
            animation.clip = clip;
            foreach( string number in sCountdownNumbers )
            {
                GameObject child = GameResources.Child(counter, number);
                child.AddComponent<UISprite>();
                child.AddComponent<Animation>();
            }
            counter.SetActive(false);
        }
    }
}
