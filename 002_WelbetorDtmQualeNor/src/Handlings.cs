namespace Welbetor.Dtm.QualeNor {
    
    
    /// <summary>
    /// Define EDDL Processing Kind
    /// EDDLの処理種別を定義する
    /// </summary>
    public enum Handlings {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// READ
        /// </summary>
        READ = 1,
        /// <summary>
        /// WRITE
        /// </summary>
        WRITE = 2,
    }
}
