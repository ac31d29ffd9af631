/*
 * Supplies per-stage static data from a table built in code. Every public lookup calls Load first,
 * which fills a static dictionary once on first use, and later calls reuse it. Unknown stage ids
 * give null from GetInfoById and -1 from the integer getters.
 */
using System.Collections.Generic;

public class StageStaticInfoLoader {
    /// <summary>
    /// Stays null until the first lookup triggers Load.
    /// </summary>
    private static Dictionary<int, StageStaticInfo> sInfo = null;

    public static StageStaticInfo GetInfoById(int stageId) {
        Load();
        StageStaticInfo result = null;
        if (sInfo.ContainsKey(stageId)) {
            result = sInfo[stageId];
        }
        return result;
    }

    public static int GetStageEnemyCountById(int stageId) {
        Load();
        // -1 marks an unknown stage id.
        int result = -1;
        StageStaticInfo info = GetInfoById(stageId);
        if (info != null) {
            result = info.DefaultEnemyCount;
        }
        return result;
    }

    public static int GetStageExtraRewardById(int stageId) {
        Load();
        int result = -1;
        StageStaticInfo info = GetInfoById(stageId);
        if (info != null) {
            result = info.ExtraReward;
        }
        return result;
    }

    public static int GetStageUnlockPriceById(int stageId) {
        Load();
        int result = -1;
        StageStaticInfo info = GetInfoById(stageId);
        if (info != null) {
            result = info.UnlockPrice;
        }
        return result;
    }
    
    private static void Load() {
        if (sInfo == null) {
            sInfo = new Dictionary<int, StageStaticInfo>();
            // Argument order is id, unlock price, extra reward, enemy count, game time, bonus
            // reward; stage 3 costs 1000000 to unlock and starts with 2 enemies.
            AddNewStageInfo(1, 0      , 0   , 1, 180.0f, 100000);
            AddNewStageInfo(2, 500000 , 50  , 1, 240.0f, 200000);
            AddNewStageInfo(3, 1000000, 100 , 2, 300.0f, 400000);  
            AddNewStageInfo(4, 2000000, 200 , 2, 420.0f, 800000);
            AddNewStageInfo(5, 4000000, 250 , 2, 360.0f, 1500000);
            AddNewStageInfo(6, 6000000, 200 , 3, 480.0f, 2500000);
        }
    }

    private static void AddNewStageInfo(int stageId, int unlockPrice, int extraReward, int defaultEnemyCount, float gameTime, int bonusReward) {
        StageStaticInfo info = new StageStaticInfo();
        info.UnlockPrice = unlockPrice;
        info.ExtraReward = extraReward;
        info.DefaultEnemyCount = defaultEnemyCount;
        info.GameTime = gameTime;
        info.BonusReward = bonusReward;
        // Dictionary.Add throws on a repeated stage id, so each id may appear only once in Load.
        sInfo.Add(stageId, info);
    }
}
