namespace Welbetor.IA.VerificationTool.Datatypes
{
    /// <summary>
    /// Vnh_Enum Data Load Optional Type
    /// </summary>
    [System.Serializable]
    public enum EnumDataLoadOptionType
    {
        /// <summary>
        /// NA
        /// </summary>
        NAN,

        /// <summary>
        /// Default
        /// </summary>
        Default,

        /// <summary>
        /// 最終保存時の内容
        /// Load From Last Setting
        /// </summary>
        LoadFromLastSetting,

        /// <summary>
        /// Load From Database
        /// </summary>
        LoadFromDB,

        /// <summary>
        /// Second names the verification UI uses.
        /// </summary>
        New = Default,
        LastResult = LoadFromLastSetting,
        None = NAN,
        LoadFromDefault = Default,
        LoadFromDataBase = LoadFromDB,

        /// <summary>
        /// Read the configuration data.
        /// </summary>
        ReadConfigData,
    }
}
