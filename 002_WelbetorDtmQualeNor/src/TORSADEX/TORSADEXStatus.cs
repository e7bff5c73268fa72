namespace Welbetor.Dtm.QualeNor.TORSADEX {
    
    
    /// <summary>
    /// Define EDDL Status
    /// 
    /// EDDLステータスを定義する
    /// </summary>
    public enum TORSADEXStatus {
        
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        
        /// <summary>
        /// Warn
        /// </summary>
        Warn = 1,
        
        /// <summary>
        /// Skip
        /// </summary>
        Skip = 2,
    }
}
