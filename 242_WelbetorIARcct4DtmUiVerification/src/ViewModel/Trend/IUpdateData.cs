/*
 * Lets a caller ask for new trend data, handed back through a callback that gets a bool and an
 * ITrendDataProvider.
 */
using System;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public interface IUpdateData
    {
        void UpdateData(Action<bool, ITrendDataProvider> callBack);
    }
}
