using UnityEngine;
using System.Globalization;

/// <summary>
/// Text formats shared by the in-game panels.
/// </summary>
public class GameTool {
    /// <summary>
    /// Minutes and seconds, such as 180 as "03:00". Partial seconds count as a whole one, so 29.4
    /// shows "00:30" and the text changes once a second, reaching "00:00" at zero.
    /// </summary>
    public static string TimeFormat(float seconds) {
        int totalSeconds = Mathf.CeilToInt(seconds);
        return string.Format("{0:00}:{1:00}", totalSeconds / 60, totalSeconds % 60);
    }

    /// <summary>
    /// Thousands separated by commas, such as 1234567 as "1,234,567".
    /// </summary>
    public static string RewardFormat(int amount) {
        return amount.ToString("#,##0", CultureInfo.InvariantCulture);
    }
}
