namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// Verification Type Valid
    /// Enhanced Verification Tool
    /// </summary>
    [System.Serializable]
    public enum EnhancedVerificationTypeValid : int
    {
        /// <summary>
        /// NA
        /// </summary>
        NAN,

        /// <summary>
        /// AC
        /// </summary>
        ACT,

        /// <summary>
        /// AC1
        /// </summary>
        ACT1,

        /// <summary>
        /// AC2
        /// </summary>
        ACT2,

        /// <summary>
        /// BC
        /// </summary>
        PAS,

        /// <summary>
        /// NM1 test
        /// </summary>
        NM1,

        /// <summary>
        /// NM2 test
        /// </summary>
        NM2
    }
}
