/// <summary>
/// Holds the communication settings the frame gives this DTM for its later communication calls.
/// </summary>
internal static class ConfigKey
{
    /// <summary>
    /// Invoke id of the communication channel; the buffer belongs to the caller, only the pointer is kept.
    /// </summary>
    private static unsafe char* commInvokeId;

    /// <summary>
    /// Stores the invoke id pointer as given; returns 0.
    /// </summary>
    public static unsafe int SetCommInvokeId(char* invokeId)
    {
        commInvokeId = invokeId;
        return 0;
    }
}
