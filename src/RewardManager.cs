/*
 * While the game is in the PLAYING state, adds money once per second at a rate chosen from a table
 * by elapsed time, plus a stage extra, doubled while any enemy is chasing. The public overload
 * adds lump sums. Both game start and maze restart reset the totals.
 */
using System.Collections.Generic;
using RunForMoney;
using UnityEngine;

public class RewardManager : MonoBehaviour
{
    /// <summary>
    /// Keys must run from 0 to Count-1 with no gaps, because AddReward clamps an out-of-range index
    /// to Count-1.
    /// </summary>
    private static Dictionary<int, int> sRewards = new Dictionary<int, int>()
    {
        {0, 100},
        {1, 150},
        {2, 200},
        {3, 300},
        {4, 400},
        {5, 500},
        {6, 650},
        {7, 800},
        {8, 1000},
    };
    private const float MULTIPLIER_INCREASE_PERIOD = 30.0f;
    private const int CHASING_BONUS_MULTIPLIER = 2;
    private const float REWARD_TIME = 1.0f;

    private float mRewardTimer;
    private int mLastRewardPerSecond;

    public int RewardPerSecond { get; private set; }
    public int Reward { get; private set; }
    public int BonusReward { get; private set; }

    void Start()
    {
        GameManager.Instance.RegisterEvent( GameEvent.GAME_START, this, OnGameStarted);
        GameManager.Instance.RegisterEvent( GameEvent.MAZE_RESTART, this, OnGameStarted);
    }

    void OnDestroy()
    {
        GameManager.Instance.UnRegisterEvent( GameEvent.GAME_START, this);
        GameManager.Instance.UnRegisterEvent( GameEvent.MAZE_RESTART, this);
    }

    void Update()
    {
        if( GameManager.Instance.State != GameManager.GameState.PLAYING)
            return;

        mRewardTimer += Time.deltaTime;
        // Uses strictly greater and allows at most one tick per frame, keeping the overshoot: 0.98
        // plus a 0.05 frame pays out and leaves 0.03.
        if( mRewardTimer > REWARD_TIME)
        {
            mRewardTimer -= REWARD_TIME;
            AddReward();
        }
    }

    void AddReward()
    {
        // Steps up every 30 seconds, rounded to nearest: 44 seconds gives 1.47, so index 1 and a
        // base of 150; 50 seconds gives 1.67, so index 2 and 200. After 255 seconds the index
        // passes 8, and the base stays at 1000.
        int multiplier = (int)(Mathf.Round( GameManager.Instance.TimeElapsed/MULTIPLIER_INCREASE_PERIOD));
        int rewardBase = multiplier >= sRewards.Count
            ? sRewards[sRewards.Count -1]
            : sRewards[multiplier];

        RewardPerSecond = rewardBase + StageStaticInfoLoader.GetStageExtraRewardById(GameManager.Instance.Maze.StageId);

        if( GameManager.Instance.EnemyManager.ChasingEnemyCount > 0) {
            RewardPerSecond *= CHASING_BONUS_MULTIPLIER;
        }

        // This is reset to 0, so the first nonzero tick after a reset always announces the rate.
        if( mLastRewardPerSecond != RewardPerSecond) {
            GameManager.Instance.SendMessage( GameEvent.GAME_INFO_REFRESH_REWARD_PER_SECOND);
        }
        mLastRewardPerSecond = RewardPerSecond;

        Reward += RewardPerSecond;
        GameManager.Instance.SendMessage( GameEvent.GAME_INFO_REFRESH_REWARD);
    }

    public void AddReward( int reward)
    {
        Reward += reward;
        GameManager.Instance.SendMessage( GameEvent.GAME_INFO_REFRESH_REWARD);
    }

    void OnGameStarted()
    {
        // Also runs on maze restart, so a restart clears both totals and fetches BonusReward
        // again.
        mRewardTimer = 0;
        Reward = 0;
        RewardPerSecond = 0;
        mLastRewardPerSecond = 0;
        BonusReward = GameManager.Instance.GetBonusReward();
    }
}
