namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// Enums for Resistance test
    /// </summary>
    [System.Serializable]
    public enum ResistanceTypes : int
    {
        /// <summary>
        /// 励磁コイル抵抗
        /// </summary>
        EXC,

        /// <summary>
        /// 信号電極A抵抗
        /// </summary>
        AC,

        /// <summary>
        /// 信号電極B抵抗
        /// </summary>
        BC
    }
}
