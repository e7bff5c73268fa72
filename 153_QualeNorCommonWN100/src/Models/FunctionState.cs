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
        CommunicationError,
        // States of the sound level screen: IDLE, ACTIVE (auto refresh), STOP (paused), BUSY, ERROR.
        IDLE,
        ACTIVE,
        STOP,
        BUSY,
        ERROR,
        // Further states of the octave band screen, which also uses STOP and ERROR.
        START,
        PAUSE,
        RUNNING,
        OFFLINE
    }
}
