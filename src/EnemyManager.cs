/*
 * Spawns enemies and tracks how many are chasing. On game start it spawns the stage's enemy count,
 * and while playing it adds one more every 30 seconds at spawn spots taken in turn, each enemy
 * appearing after a short delay. Chasing on and off events change a counter through a property
 * that flags a recheck. Update then switches the chasing music and warning display, and counts
 * each time a chase begins.
 */
using UnityEngine;
using System.Collections.Generic;
using RunForMoney;
using SyreVik.Util;

public class EnemyManager : MonoBehaviour {
    private const float ENEMY_SPAWN_TIME = 30.0f;
    private const float SPAWN_DELAY = 1.5f;

    public int ChasingEnemyCount {
        get {
            return mChasingEnemyCount;
        }
        set {
            // Any write, even of the same value, makes the next Update re-evaluate the music and
            // warning.
            mCheckChasingEnemyCount = true;
            mChasingEnemyCount = value;
        }
    }

    public int TargetByEnemyTime {
        get {
            return mTargetByEnemyTime;
        }
    }

    private float mEnemySpawnTimer;
    private bool mCheckChasingEnemyCount = false;
    /// <summary>
    /// Chasing count seen at the last recheck, used to detect a rise from zero.
    /// </summary>
    private int mChasingCountOfLastFrame;

    private int mEnemyCount;
    private int mChasingEnemyCount;
    /// <summary>
    /// Number of times the chasing count rose from zero since game start.
    /// </summary>
    private int mTargetByEnemyTime;

    public List<Enemy> Enemies { get; private set; }

    private void Start() {
        Enemies = new List<Enemy>();
        GameManager.Instance.RegisterEvent(GameEvent.GAME_START, this, OnGameStarted);
        GameManager.Instance.RegisterEvent(GameEvent.ENEMY_CHASING_ON, this, OnEnemyChasingOn);
        GameManager.Instance.RegisterEvent(GameEvent.ENEMY_CHASING_OFF, this, OnEnemyChasingOff);
    }

    private void OnDestroy() {
        GameManager.Instance.UnRegisterEvent(GameEvent.GAME_START, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.ENEMY_CHASING_ON, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.ENEMY_CHASING_OFF, this);
    }

    private void Update() {
        if (GameManager.Instance.State != GameManager.GameState.PLAYING) {
            return;
        }
        mEnemySpawnTimer += Time.deltaTime;
        // Subtracting instead of zeroing keeps the overshoot: a timer at 30.2 leaves 0.2 toward
        // the next spawn.
        if (mEnemySpawnTimer > ENEMY_SPAWN_TIME) {
            mEnemySpawnTimer -= ENEMY_SPAWN_TIME;
            AddEnemy();
        }
        if (mCheckChasingEnemyCount) {
            mCheckChasingEnemyCount = false;
            // Counts only the change from zero to positive, so a second enemy joining an ongoing
            // chase adds nothing.
            if (mChasingCountOfLastFrame == 0 && ChasingEnemyCount > 0) {
                mTargetByEnemyTime++;
            }
            mChasingCountOfLastFrame = ChasingEnemyCount;
            if (ChasingEnemyCount > 0) {
                AudioPlayer.Instance.PlayMusic("bgm_chasing", true);
                GameManager.Instance.SendMessage(GameEvent.GAME_INFO_WARNING_SHOW);
            } else {
                AudioPlayer.Instance.StopMusic();
                GameManager.Instance.SendMessage(GameEvent.GAME_INFO_WARNING_HIDE);
            }
        }
    }

    private void OnGameStarted() {
        mEnemySpawnTimer = 0.0f;
        mTargetByEnemyTime = 0;
        // If the loader returns -1 for an unknown stage, the loop spawns nothing.
        int enemyCount = StageStaticInfoLoader.GetStageEnemyCountById(GameManager.Instance.Maze.StageId);
        for (int i = 0; i < enemyCount; i++) {
            AddEnemy();
        }
    }

    private void AddEnemy() {
        UIManager.Instance.ShowPanel("PanelCutScene", "AnchorTopRight");
        GameManager.Instance.SendMessage(GameEvent.CUT_SCENE_ENEMY_SPAWN);
        List<SpawnSpot> spawnSpots = GameManager.Instance.Maze.SpawnSpots;
        if (spawnSpots.Count == 0) {
            Debug.LogError("No spawn spot.");
            return;
        }
        // Spots are used round-robin: with 3 spots, the fourth enemy reuses spot 0.
        SpawnSpot spot = spawnSpots[mEnemyCount % spawnSpots.Count];
        spot.Open();
        // The enemy is created and added to Enemies only after the delay elapses.
        AlarmTimer.GetTimer(spot.gameObject).StartTimer(SPAWN_DELAY, delegate () {
            GameObject enemyGameObject = Instantiate(Resources.Load("Prefabs/Character/Enemy")) as GameObject;
            Enemy enemy = enemyGameObject.GetComponent<Enemy>();
            Enemies.Add(enemy);
            enemy.Init(spot);
        });
        // Advanced right away, so back-to-back calls pick different spots even before either enemy
        // exists.
        mEnemyCount++;
    }

    public void ClearEnemy() {
        foreach (Enemy enemy in Enemies) {
            Destroy(enemy.gameObject);
        }
        Enemies.Clear();
        mEnemyCount = 0;
        // Going through the property flags a recheck, so the next playing Update stops the chasing
        // music and hides the warning.
        ChasingEnemyCount = 0;
    }

    private void OnEnemyChasingOn() {
        ChasingEnemyCount++;
    }

    private void OnEnemyChasingOff() {
        ChasingEnemyCount--;
    }
}
