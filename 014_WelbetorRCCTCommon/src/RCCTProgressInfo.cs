namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Class that gives users access to the progress of the download operation.
    /// </summary>
    public class RCCTProgressInfo
    {
        /// <summary>
        /// A plain holder with no change notification, so progress readers must fetch it again to
        /// see updates.
        /// </summary>
        private string mProgressMessage;

        /// <summary>
        /// Current progress message.
        /// </summary>
        public string ProgressMessage
        {
            get
            {
                return mProgressMessage;
            }
            set
            {
                mProgressMessage = value;
            }
        }

        /// <summary>
        /// Stored as given; nothing limits the value to the range 0 to 100.
        /// </summary>
        private int mPercentComplete;

        /// <summary>
        /// Percentage complete
        /// </summary>
        public int PercentComplete
        {
            get
            {
                return mPercentComplete;
            }
            set
            {
                mPercentComplete = value;
            }
        }
    }
}
