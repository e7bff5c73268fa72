namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Trend data provider
    /// </summary>
    public interface ITrendDataProvider
    {
        /// <summary>
        /// Get inlet Values
        /// </summary>
        IList<StiffnessMeanValue> GetInletValues();

        /// <summary>
        /// Get outlet Values
        /// </summary>
        IList<StiffnessMeanValue> GetOutletValues();

        /// <summary>
        /// Get reference time
        /// </summary>
        Nullable<double> GetReferenceTime();

        /// <summary>
        /// Upper limit
        /// </summary>
        Nullable<double> GetUpperLimit();

        /// <summary>
        /// Lower limit
        /// </summary>
        Nullable<double> GetLowerLimit();
    }
}
