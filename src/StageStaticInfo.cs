/// <summary>
/// Plain data for one stage: unlock price, rewards, default enemy count and game time.
/// </summary>
public class StageStaticInfo {
    public int UnlockPrice { get; set; }
    public int ExtraReward { get; set; }
    public int BonusReward { get; set; }
    public int DefaultEnemyCount { get; set; }
    public float GameTime { get; set; }
}
