namespace Welbetor.Dtm.QualeNor
{
    /// <summary>
    /// Define EDDL Status
    /// 
    /// EDDLステータスを定義する
    /// </summary>
    public enum Status {
        
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Warn
        /// </summary>
        Warn = 1,
        
        /// <summary>
        /// Error
        /// </summary>
        Error = 2,
    }
}
