using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Used in the UI to pass back user supplied values.
    /// </summary>
    [DataContract]
    public class UIErrorMessage
    {
        /// <summary>
        /// ID and RowIndex locate the input the message applies to; for a general message they may
        /// be left at zero.
        /// </summary>
        private int mID;

        /// <summary>
        /// Identifier.
        /// </summary>
        [DataMember]
        public int ID
        {
            get
            {
                return mID;
            }
            set
            {
                mID = value;
            }
        }


        /// <summary>
        /// The row in the UI input grid where the bad value was entered.
        /// </summary>
        private int mRowIndex;

        /// <summary>
        /// Row index where UI had a problem.
        /// </summary>
        [DataMember]
        public int RowIndex
        {
            get
            {
                return mRowIndex;
            }
            set
            {
                mRowIndex = value;
            }
        }

        /// <summary>
        /// Text shown to the user as it is.
        /// </summary>
        private string mErrorMessage;

        /// <summary>
        /// Human readable error message from the UI.  This could be
        /// a general error message not specific to any calculation.
        /// </summary>
        [DataMember]
        public string ErrorMessage
        {
            get
            {
                return mErrorMessage;
            }
            set
            {
                mErrorMessage = value;
            }
        }
    }
}
