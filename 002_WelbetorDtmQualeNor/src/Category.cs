namespace Welbetor.Dtm.QualeNor {
    
    
    /// <summary>
    /// Define EDDL Interpretation Category
    /// 
    /// EDDL解釈Categoryを定義する
    /// </summary>
    public enum Category {
        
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
