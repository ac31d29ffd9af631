using System.Collections.Generic;

public class SkillDataLoader {
    /// <summary>
    /// Built on first use by Load and never changed afterwards.
    /// </summary>
    private static Dictionary<int, SkillItemData> sItemData = null;

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public static SkillItemData GetItemDataById(int skillId) {
        Load();
        SkillItemData result = null;
        if (sItemData.ContainsKey(skillId)) {
            result = sItemData[skillId];
        }
        return result;
    }

    private static void Load() {
        if (sItemData == null) {
            sItemData = new Dictionary<int, SkillItemData>();
            // Arguments are id, then the active seconds for levels 1 to 5; each stays under the
            // 30 s cooldown.
            AddNewItemData(SkillItemData.SKILL_HIDE, 5.0f, 6.0f, 7.0f, 8.0f, 10.0f);
            AddNewItemData(SkillItemData.SKILL_RUSH, 5.0f, 6.0f, 7.0f, 8.0f, 10.0f);
        }
    }

    private static void AddNewItemData(int skillId, params float[] effectValues) {
        SkillItemData data = new SkillItemData();
        data.Id = skillId;
        data.EffectValues = effectValues;
        sItemData.Add(skillId, data);
    }
}
