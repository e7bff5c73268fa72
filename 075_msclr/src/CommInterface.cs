public class CommInterface
{
    /// <summary>
    /// Forwards the raw pointer unchanged; the caller owns the buffer and keeps it alive.
    /// </summary>
    public static unsafe int SetInvokeId(char* invokeId)
    {
        return ConfigKey.SetCommInvokeId(invokeId);
    }
}
