namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// Enumerations for data to load options
    /// </summary>
    [System.Serializable]
    public enum EnumDataLoadOptionType
    {
        /// <summary>
        /// NAN
        /// </summary>
        NAN = 0x0,

        /// <summary>
        /// Return to Default Data Input screen
        /// </summary>
        Default = 0x01,

        /// <summary>
        /// Load initialization data from Database.
        /// </summary>
        LoadFromDB = 0x02
    }
}
