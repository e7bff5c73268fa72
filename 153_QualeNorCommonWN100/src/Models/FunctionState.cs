namespace QualeNor.Common.WN100.Models
{
    /// <summary>
    /// UI function states; the converters treat Initialized and Pause as idle and Busy and
    /// CommunicationError as showing the status message.
    /// </summary>
    public enum FunctionState
    {
        Initialized,
        AutoRefresh,
        Pause,
        Busy,
        CommunicationError
    }
}
