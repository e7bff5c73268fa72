using System;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.ViewModel
{
    /// <summary>
    /// Marked serializable so that stored results keep their name, outcome and time of last run.
    /// </summary>
    [Serializable]
    public class VerificationResult
    {
        /// <summary>
        /// Guidance Name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        ///Pass or Fail
        /// </summary>
        public VerificationResults Result
        {
            get;
            set;
        }

        /// <summary>
        /// Latest execute time
        /// </summary>
        public DateTime LastTime
        {
            get;
            set;
        }
    }

    /// <summary>
    /// show Data Class
    /// </summary>
    [Serializable]
    public class VerificationDisplayResult
    {
        /// <summary>
        /// Guidance Name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        ///Pass or Fail
        /// </summary>
        public VerificationResults Result
        {
            get;
            set;
        }

        /// <summary>
        /// Latest execute time
        /// </summary>
        public string LastTime
        {
            get;
            set;
        }
    }
}
