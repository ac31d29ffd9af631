/*
 * Static helpers for stage unlocks: a stage counts as unlocked when its own PlayerPrefs key
 * exists. Paying deducts the loader's unlock price from player money, then sets that key and
 * announces success.
 */
using UnityEngine;
using RunForMoney;

public class StageInspector {
    private const string STAGE_UNLOCK_PREFIX = "unlocked_stage_";

    public static bool IsUnlocked(int stageId) {
        string key = STAGE_UNLOCK_PREFIX + stageId;
        // Only the key's existence counts; the stored value is never read.
        return PlayerPrefs.HasKey(key);
    }

    public static bool IsUserMoneyEnoughUnlock(int stageId) {
        return PlayerData.Money >= StageStaticInfoLoader.GetStageUnlockPriceById(stageId);
    }

    public static bool PayForUnlock(int stageId) {
        int money = PlayerData.Money;
        int unlockPrice = StageStaticInfoLoader.GetStageUnlockPriceById(stageId);
        if (money >= unlockPrice) {
            PlayerData.Money -= unlockPrice;
            SetUnlocked(stageId);
            return true;
        }
        return false;
    }

    private static void SetUnlocked(int stageId) {
        string key = STAGE_UNLOCK_PREFIX + stageId;
        PlayerPrefs.SetString(key, key);
        GameManager.Instance.SendMessage(GameEvent.UNLOCK_PAGE_SUCCESS);
    }

    private void Start() {
    }
}
