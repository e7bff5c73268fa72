namespace QualeNor.DeviceStatus.Model.FF
{
    /// <summary>
    /// 诊断项的状态
    /// 
    /// None, 正常
    /// Warn,  警告
    /// Error, 错误
    /// 
    /// </summary>
    public enum Category : int
    {
        /// <summary>
        /// Same numbers as Status None, Warn and Error.
        /// </summary>
        None = 0,
        Warn = 1,
        Error = 2,
    }
}
