namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// This class represents the interface for concentration handler class.
    /// </summary>
    public interface IConcentrationHandler
    {
        /// <summary>
        /// Get or sets the the revision.
        /// </summary>
        string Revision { get; set; }

        /// <summary>
        /// Get or sets the minimum data entry count.
        /// </summary>
        int MinimumDataEntry { get; set; }

        /// <summary>
        /// Get or sets the connected to device.
        /// </summary>
        bool ConnectedToDevice { get; set; }
        /// <summary>
        /// Get or sets the concentration function.
        /// </summary>
        IConcentrationFunction ConcentrationFunction { get; set; }
        #region "Public Methods"
        /// <summary>
        /// Calculates this instance.
        /// </summary>
        void Calculate();

        /// <summary>
        /// Downloads this instance.
        /// </summary>
        void Download();

        /// <summary>
        /// Exports this instance.
        /// </summary>
        void Export();

        /// <summary>
        /// Import this instance.
        /// </summary>
        void Import();
        /// <summary>
        /// Views the result.
        /// </summary>
        void ViewResult();
        #endregion
    }

}
