/*
 * Declares what a trend view reads: the inlet and outlet stiffness mean-value lists, an optional
 * reference time, and optional upper and lower limits.
 */
using System.Collections.Generic;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    public interface ITrendDataProvider
    {
        IList<StiffnessMeanValue> GetInletValues();
        IList<StiffnessMeanValue> GetOutletValues();
        double? GetReferenceTime();
        double? GetUpperLimit();
        double? GetLowerLimit();
    }
}
