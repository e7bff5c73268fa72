namespace Welbetor.Dtm.QualeNor {
    
    
    /// <summary>
    /// Validations
    /// </summary>
    public enum Validations {
        
        /// <summary>
        /// Invalid
        /// </summary>
        Invalid = 0,
        
        /// <summary>
        /// Valid
        /// </summary>
        Valid = 1,
    }
}
