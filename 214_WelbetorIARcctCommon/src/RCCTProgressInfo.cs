namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// This is passed to a ProgressCallback to report progress. No range is enforced on
    /// PercentComplete.
    /// </summary>
    public class RCCTProgressInfo
    {
        /// <summary>
        /// sets or gets the progress message
        /// </summary>
        public string ProgressMessage
        {
            set;
            get;
        }


        /// <summary>
        /// sets or gets the percentage
        /// </summary>
        /// <returns></returns>
        public int PercentComplete
        {
            set;
            get;
        }

    }
}
