namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// Enumerations for data lockers
    /// </summary>
    [System.Serializable]
    public enum DataLocker
    {
        /// <summary>
        /// Neither On nor Off
        /// </summary>
        NAN = -1,

        /// <summary>
        /// Off
        /// </summary>
        OFF = 0,

        /// <summary>
        /// On
        /// </summary>
        ON = 1
    }
}
