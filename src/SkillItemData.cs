/// <summary>
/// Fixed data of one skill. EffectValues holds the active seconds for levels 1, 2, 3 and on.
/// </summary>
public class SkillItemData {
    public const int SKILL_HIDE = 1;
    public const int SKILL_RUSH = 2;

    public int Id { get; set; }
    public float[] EffectValues { get; set; }

    /// <summary>
    /// Hide uses PlayerData.HideLevel and rush PlayerData.RushLevel.
    /// </summary>
    public float GetEffectValueWithCurrentLevel() {
        int level = Id == SKILL_HIDE ? PlayerData.HideLevel : PlayerData.RushLevel;
        return EffectValues[level - 1];
    }
}
