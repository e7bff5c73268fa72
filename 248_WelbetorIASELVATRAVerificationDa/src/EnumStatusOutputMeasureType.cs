namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System; 



    /// <summary>
    /// EnumStatusOutputMeasureType
    /// </summary>
    [Serializable]
    public enum EnumStatusOutputMeasureType
    {
        /// <summary>
        /// NAN states
        /// </summary>
        NAN = 0,

        /// <summary>
        /// N/A states
        /// </summary>
        NA = 1,

        /// <summary>
        /// Hi states
        /// </summary>
        High = 2,

        /// <summary>
        /// Low states
        /// </summary>
        Low = 3
    }
}
