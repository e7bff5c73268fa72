namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    /// <summary>
    /// The Chart Types
    /// </summary>
    public enum DisplayChartType
    {
        /// <summary>
        /// SCOPE_TYPE
        /// </summary>
        SCOPE = 4,

        /// <summary>
        /// STRIP_TYPE
        /// </summary>
        STRIP = 5,

        /// <summary>
        /// SWEEP_TYPE
        /// </summary>
        SWEEP = 6
    }
}
