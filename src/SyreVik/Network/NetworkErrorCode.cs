namespace SyreVik.Network
{
    /// <summary>
    /// Kind of network error held by NetworkErrorInfo.
    /// </summary>
    public enum NetworkErrorCode
    {
        NONE,
        CONNECT_FAILED,
    }
}
