namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    using System;

    /// <summary>
    /// Type of refresh action
    /// </summary>
    [Flags]
    public enum RefreshEnums
    {
        /// <summary>
        /// Refresh graph
        /// </summary>
        Refresh = 0x01,

        /// <summary>
        /// Create Graph
        /// </summary>
        Create = 0x02
    }
}
