/*
 * Contract for refreshing trend data: the implementer answers through a callback taking a flag and
 * an ITrendDataProvider.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    using System;
    using System.Windows.Threading;

    public interface IUpdateData
    {
        #region Members

        /// <summary>
        /// Update data
        /// </summary>
        void UpdateData(Action<bool, ITrendDataProvider> callBack);

        #endregion
    }
}
