namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel.Trend
{
    /// <summary>
    /// Vertical interface
    /// </summary> 
    public interface IVerticalMarginableAxis
    {
        #region Public Members

        /// <summary>
        /// Start Pos Scale
        /// </summary>
        double StartPosScale
        {
            // Vertical counterpart of the horizontal axis. The scales can be set directly, but the
            // top and bottom pixel offsets are read-only and change only through SetPixelOffset.
            get;
            set;
        }

        /// <summary>
        /// End Pos Scale
        /// </summary>
        double EndPosScale
        {
            get;
            set;
        }

        /// <summary>
        /// Top pixel offset
        /// </summary>
        double TopPixelOffset
        {
            // Read-only here; top and bottom offsets are set as a pair through SetPixelOffset.
            get;
        }

        /// <summary>
        /// Bottom pixel offset 
        /// </summary>
        double BottomPixelOffset
        {
            get;
        }

        /// <summary>
        /// Set pixel offset
        /// </summary>
        /// <param name="topPixelOffset"> The top pixel offset</param>
        /// <param name="bottomPixelOffset"> The bottom pixel offset</param>
        void SetPixelOffset(double topPixelOffset, double bottomPixelOffset);

        #endregion
    }
}
