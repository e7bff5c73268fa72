namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// Horizontal axis whose plotted range can be narrowed at each side. The start and end scales
    /// are settable, while the pixel offsets are read-only and change only through SetPixelOffset.
    /// </summary>
    public interface IHoriMarginableAxis
    {
        #region Public Members

        /// <summary>
        /// Gets or sets start position scale
        /// </summary>
        double StartPosScale
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets end position scale
        /// </summary>
        double EndPosScale
        {
            get;
            set;
        }
        
        /// <summary>
        /// Left pixel offset
        /// </summary>
        double LeftPixelOffset
        {
            // Read-only here; left and right offsets are set together through SetPixelOffset so
            // they stay consistent.
            get;
        }

        /// <summary>
        /// Right pixel offset 
        /// </summary>
        double RightPixelOffset
        {
            get;
        }

        /// <summary>
        /// Set pixel offset
        /// </summary>
        /// <param name="leftPixelOffset"> The left pixel offset</param>
        /// <param name="rightPixelOffset"> The right pixel offset</param>
        void SetPixelOffset(double leftPixelOffset, double rightPixelOffset);

        #endregion
    }
}
