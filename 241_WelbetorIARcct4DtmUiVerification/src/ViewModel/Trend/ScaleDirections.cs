namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    using System;

    /// <summary>
    /// All axis directions
    /// </summary>
    [Flags]
    public enum ScaleDirections
    {
        /// <summary>
        ///  No axis
        /// </summary>
        None = 0,

        /// <summary>
        /// Horizontal Axis
        /// </summary>
        X = 1,

        /// <summary>
        /// Vertical axis
        /// </summary>
        Y = 2
    }
}
