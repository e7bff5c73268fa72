/*
 * Flags for the axes that scaling applies to, with None as zero.
 */
using System;


namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.ViewModel.Trend
{
    [Flags]
    public enum ScaleDirections
    {
        None = 0,
        X = 0x01,
        /// <summary>
        /// 0x02 * X gives 2, so X | Y gives 3 for both axes.
        /// </summary>
        Y = 0x02 * X,
    }
}
