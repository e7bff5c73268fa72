namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System; 



    /// <summary>
    /// EnumStatusOutputSettingType
    /// </summary>
    [Serializable]
    public enum EnumStatusOutputSettingType
    {
        /// <summary>
        /// NAN
        /// </summary>
        NAN = 0,

        /// <summary>
        /// Open
        /// </summary>
        Open = 1,

        /// <summary>
        /// Close
        /// </summary>
        Close = 2
    }
}
