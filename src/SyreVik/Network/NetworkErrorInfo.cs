namespace SyreVik.Network
{
    /// <summary>
    /// 網路錯誤資訊
    /// </summary>
    public class NetworkErrorInfo
    {
        /// <summary>
        /// 錯誤類型
        /// </summary>
        public NetworkErrorCode Code;
        /// <summary>
        /// 錯誤描述
        /// </summary>
        public string Desc;
    }
}
