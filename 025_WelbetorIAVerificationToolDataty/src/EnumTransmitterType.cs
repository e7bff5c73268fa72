namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// Vnh_Enum Transmitter Type
    /// </summary>
    [System.Serializable]
    public enum EnumTransmitterType
    {
        /// <summary>
        /// No Data
        /// </summary>
        NAN,

        /// <summary>
        /// 送信器
        /// </summary>
        Type1A,

        /// <summary>
        /// 送信器 + ブースタ
        /// </summary>
        Type4A
    }
}
