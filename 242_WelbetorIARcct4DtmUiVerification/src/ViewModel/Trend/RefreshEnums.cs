/*
 * Flags for refresh and create actions, which can be combined with bitwise OR.
 */
using System;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    [Flags]
    public enum RefreshEnums
    {
        Refresh = 0x01,
        /// <summary>
        /// 0x02 * Refresh gives 2, so Refresh | Create gives 3.
        /// </summary>
        Create = 0x02 * Refresh
    }
}
