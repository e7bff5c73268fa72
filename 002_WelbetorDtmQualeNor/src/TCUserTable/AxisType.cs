namespace Welbetor.Dtm.QualeNor.TCUserTable {
    
    
    /// <summary>
    /// Axis Type
    /// 
    /// 軸タイプ
    /// </summary>
    public enum AxisType {
        
        /// <summary>
        /// X
        /// </summary>
        X = 0,
        
        /// <summary>
        /// Y
        /// </summary>
        Y = 1,
    }
}
