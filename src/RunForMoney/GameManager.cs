using UnityEngine;
using System;
using System.Collections.Generic;

namespace RunForMoney
{
    /// <summary>
    /// One per scene, not kept across scene loads. Carries the game events between the parts,
    /// keeps the round state and clock, and finds the maze, player and managers in the scene.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public enum GameState
        {
            PRE_GAME, PLAYING, PAUSE, STOP
        }

        private const float SECONDS_PER_MINUTE = 60.0f;

        /// <summary>
        /// SetFov keeps the width seen on a 2:3 screen with this vertical field of view.
        /// </summary>
        private const float REFERENCE_FOV = 60.0f;
        private const float REFERENCE_ASPECT = 2.0f / 3.0f;

        /// <summary>
        /// The countdown overlay waits inactive on a child of this name, where searches by type or
        /// name do not reach it.
        /// </summary>
        private const string GAME_START_COUNTER = "GameStartCounter";

        private static GameManager sInstance = null;
        public static GameManager Instance
        {
            get
            {
                // The scene's own manager is used when there is one; otherwise one is made.
                if (sInstance == null)
                {
                    sInstance = FindObjectOfType(typeof(GameManager)) as GameManager;
                }
                if (sInstance == null)
                {
                    GameObject obj = new GameObject("GameManager");
                    sInstance = obj.AddComponent<GameManager>();
                }
                return sInstance;
            }
        }

        /// <summary>
        /// One callback per event and owner; registering again replaces it.
        /// </summary>
        private Dictionary<GameEvent, Dictionary<object, Action>> mEvents = new Dictionary<GameEvent, Dictionary<object, Action>>();

        private GameState mStateBeforePause;
        private bool mIsPreGameShowPending = false;

        private Maze mMaze;
        private Character mCharacter;
        private EnemyManager mEnemyManager;
        private RewardManager mRewardManager;

        public GameState State { get; private set; }
        public StageInfo.ControlSetting ControlSetting { get; set; }
        public float TimeElapsed { get; private set; }

        /// <summary>
        /// The stage's GameTime less the time played, never below zero.
        /// </summary>
        public float TimeLeft
        {
            get
            {
                return Mathf.Max(0f, StageStaticInfoLoader.GetInfoById(Maze.StageId).GameTime - TimeElapsed);
            }
        }

        // Each is found in the scene on first use; a destroyed one compares equal to null and is
        // looked up again.
        public Maze Maze { get { return FindInScene(ref mMaze); } }

        /// <summary>
        /// The player that MazeLoader instantiates.
        /// </summary>
        public Character Character { get { return FindInScene(ref mCharacter); } }

        public EnemyManager EnemyManager { get { return FindInScene(ref mEnemyManager); } }

        public RewardManager RewardManager { get { return FindInScene(ref mRewardManager); } }

        private static T FindInScene<T>(ref T found) where T : Component
        {
            if (found == null)
            {
                found = FindObjectOfType(typeof(T)) as T;
            }
            return found;
        }

        private void Awake()
        {
            // The manager built into the scene takes over from any made on first use before it.
            sInstance = this;
            RegisterEvent(GameEvent.PRE_GAME_SHOW, this, OnPreGameShow);
        }

        private void Update()
        {
            if (mIsPreGameShowPending)
            {
                mIsPreGameShowPending = false;
                // Closing tutorial page 1 from the help pages during play sends PRE_GAME_SHOW too;
                // only the pre-game acts on it.
                if (State == GameState.PRE_GAME)
                {
                    ShowPreGame();
                }
            }

            if (State != GameState.PLAYING)
            {
                return;
            }

            // Checked before the clock moves on, so the timer label has shown zero for a frame.
            if (TimeLeft <= 0)
            {
                // Time is up: the same as a catch in AiStateChasing, but with the win cut scene,
                // which ends the round as won.
                Pause();
                UIManager.Instance.ShowPanel("PanelCutScene", "AnchorTopRight");
                SendMessage(GameEvent.CUT_SCENE_WIN);
                return;
            }

            int minutesLeft = Mathf.CeilToInt(TimeLeft / SECONDS_PER_MINUTE);
            TimeElapsed += Time.deltaTime;
            if (TimeLeft > 0 && Mathf.CeilToInt(TimeLeft / SECONDS_PER_MINUTE) < minutesLeft)
            {
                // A new minute of time left has begun, such as 120.01 s going to 119.99 s. None is
                // sent at the round start.
                SendMessage(GameEvent.GAME_INFO_TIME_ALERT_SHOW);
            }
        }

        public void RegisterEvent(GameEvent gameEvent, object owner, Action callback)
        {
            if (!mEvents.ContainsKey(gameEvent))
            {
                mEvents.Add(gameEvent, new Dictionary<object, Action>());
            }
            mEvents[gameEvent][owner] = callback;
        }

        public void UnRegisterEvent(GameEvent gameEvent, object owner)
        {
            if (mEvents.ContainsKey(gameEvent))
            {
                mEvents[gameEvent].Remove(owner);
            }
        }

        public void SendMessage(GameEvent gameEvent)
        {
            if (!mEvents.ContainsKey(gameEvent))
            {
                return;
            }
            Dictionary<object, Action> callbacks = mEvents[gameEvent];
            // Walks a copy of the owners, so callbacks may register and unregister meanwhile. An
            // owner removed during the send is skipped; one added waits for the next send.
            foreach (object owner in new List<object>(callbacks.Keys))
            {
                Action callback;
                if (callbacks.TryGetValue(owner, out callback))
                {
                    callback();
                }
            }
        }

        /// <summary>
        /// Fits the 3D view to the screen: narrower screens get a taller field of view, so the
        /// width seen stays the same.
        /// </summary>
        public void SetFov()
        {
            float aspect = ((float)Screen.width) / Screen.height;
            float halfWidth = (float)Math.Tan(REFERENCE_FOV / 2 * Mathf.Deg2Rad) * REFERENCE_ASPECT;
            float fov = 2 * (float)Math.Atan(halfWidth / aspect) * Mathf.Rad2Deg;
            // The UI cameras are orthographic and keep their size.
            foreach (Camera cam in Camera.allCameras)
            {
                if (!cam.orthographic)
                {
                    cam.fieldOfView = fov;
                }
            }
        }

        public int GetBonusReward()
        {
            return StageStaticInfoLoader.GetInfoById(Maze.StageId).BonusReward;
        }

        /// <summary>
        /// State only. A second pause keeps the state from before the first, so one Resume
        /// returns to it.
        /// </summary>
        public void Pause()
        {
            if (State != GameState.PAUSE)
            {
                mStateBeforePause = State;
                State = GameState.PAUSE;
            }
        }

        /// <summary>
        /// Only a paused game resumes; otherwise the state is left as it is.
        /// </summary>
        public void Resume()
        {
            if (State == GameState.PAUSE)
            {
                State = mStateBeforePause;
            }
        }

        /// <summary>
        /// Called by the countdown when it has finished.
        /// </summary>
        public void GameStart()
        {
            TimeElapsed = 0;
            State = GameState.PLAYING;
            SendMessage(GameEvent.GAME_START);
        }

        /// <summary>
        /// The map reload on MAZE_RESTART sends PRE_GAME_SHOW, which brings a new countdown and
        /// round.
        /// </summary>
        public void Restart()
        {
            EnemyManager.ClearEnemy();
            TimeElapsed = 0;
            State = GameState.PRE_GAME;
            SendMessage(GameEvent.MAZE_RESTART);
        }

        public void Stop()
        {
            State = GameState.STOP;
            SendMessage(GameEvent.GAME_STOP);
            Application.LoadLevel("StageSelectScene");
        }

        /// <summary>
        /// A win pays the reward and the stage bonus into the player's money.
        /// </summary>
        public void GameOver(bool won)
        {
            State = GameState.STOP;
            SendMessage(GameEvent.GAME_STOP);
            if (won)
            {
                PlayerData.Money += RewardManager.Reward + RewardManager.BonusReward;
            }
        }

        /// <summary>
        /// Acted on in the next Update, once every listener of the event that led here has run. On
        /// a restart the counter's own MAZE_RESTART handler stops it, in whatever order.
        /// </summary>
        private void OnPreGameShow()
        {
            mIsPreGameShowPending = true;
        }

        /// <summary>
        /// Tutorial page 1 until it has been read; closing it sends PRE_GAME_SHOW again, and then
        /// the countdown starts.
        /// </summary>
        private void ShowPreGame()
        {
            if (!TutorialPage.IsRead((int)TutorialPage.PAGE.BASIC_UI))
            {
                TutorialPage.TutorialData data = new TutorialPage.TutorialData();
                data.Index = (int)TutorialPage.PAGE.BASIC_UI;
                UIManager.Instance.ShowPanel("TutorialPage", "AnchorCenter", data);
            }
            else
            {
                transform.FindChild(GAME_START_COUNTER).GetComponent<GameStartCounter>().StartCounting();
            }
        }
    }
}
