/// <summary>
/// WWW error type
/// </summary>
public class WWWError
{
    /// <summary>
    /// A shared, mutable error ID that the constructor does not use; callers pass IDs themselves.
    /// </summary>
    public static string WWW_ERROR = "E0001";

    public string ID;
    public string Message;

    /// <summary>
    /// Stores both arguments exactly as given, without checking them.
    /// </summary>
    public WWWError(string inID, string inMessage)
    {
        ID = inID;
        Message = inMessage;
    }
}
