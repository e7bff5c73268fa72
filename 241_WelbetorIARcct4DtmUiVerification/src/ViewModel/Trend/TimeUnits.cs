namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    using System.ComponentModel;

    /// <summary>
    /// Enumeration for for time unit
    /// </summary>
    public enum TimeUnits
    {
        /// <summary>
        /// Minute
        /// </summary>
        [Description("Minute")]
        Minute,

        /// <summary>
        /// Hour
        /// </summary>
        [Description("Hour")]
        Hour,

        /// <summary>
        /// Day
        /// </summary>
        [Description("Day")]
        Day
    }
}
