using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// Arguments of TrendChartModel.RefreshEvent: what the chart has to do (create the series,
    /// refresh them, or both).
    /// </summary>
    public class TuhcTrendRefreshEventArgs : EventArgs
    {
        public TuhcTrendRefreshEventArgs(RefreshEnums toRefresh)
        {
            ToRefresh = toRefresh;
        }

        /// <summary>
        /// Gets the refresh action.
        /// </summary>
        public RefreshEnums ToRefresh { get; private set; }
    }
}
