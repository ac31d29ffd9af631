using UnityEngine;

namespace SyreVik.Localization
{
    /// <summary>
    /// 語系定義
    /// </summary>
    public class WelviraLanguageKey
    {
        /// <summary>
        /// 英文
        /// </summary>
        public static string ENGLISH = "English";
        /// <summary>
        /// 日文
        /// </summary>
        public static string JAPANESE = "Japanese";
        /// <summary>
        /// 中文
        /// </summary>
        public static string CHINESE = "Chinese";
    }
}
