/*
 * Carries the outcome of an advanced calculation: the echoed ID references and revision, result
 * rows, errors meant for the user interface, and a text buffer of business-logic errors. Each
 * collection and the buffer is created on first read. Code that builds the response can therefore
 * add entries or append text without checking for null, and so can code that reads a deserialized
 * copy.
 */
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Welbetor.IA.Rcct;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct3.Message.Response
{
    [DataContract]
    public class Rcct3AdvancedCalculationResponseMessage : Rcct3BaseResponseMessage
    {
        private List<IDReference> mIDReferences;
        private List<Result> mResultData;
        private List<UIErrorMessage> mUIErrorMessages;
        /// <summary>
        /// Unlike the three lists, this buffer can be replaced through its setter, and the getter
        /// recreates it when it is missing.
        /// </summary>
        private StringBuilder mBLErrorMessages;

        public Rcct3AdvancedCalculationResponseMessage()
            : base()
        {
        }

        [DataMember]
        public List<IDReference> IDReferences
        {
            // A deserialized instance skips the constructor, so a null field here is normal; the
            // list is created on demand.
            get
            {
                if (mIDReferences == null)
                {
                    mIDReferences = new List<IDReference>();
                }
                return mIDReferences;
            }
        }

        [DataMember]
        public string Revision { get; set; }

        [DataMember]
        public List<Result> Results
        {
            get
            {
                if (mResultData == null)
                {
                    mResultData = new List<Result>();
                }
                return mResultData;
            }
        }

        [DataMember]
        public List<UIErrorMessage> UIErrorMessages
        {
            // An empty list means no user-facing errors were recorded, because the getter never
            // returns null.
            get
            {
                if (mUIErrorMessages == null)
                {
                    mUIErrorMessages = new List<UIErrorMessage>();
                }
                return mUIErrorMessages;
            }
        }

        [DataMember]
        public StringBuilder BLErrorMessages
        {
            // Appending works at once: the first read stores a new empty builder and later reads
            // return that same builder.
            get
            {
                if (mBLErrorMessages == null)
                {
                    mBLErrorMessages = new StringBuilder();
                }
                return mBLErrorMessages;
            }
            // Assigning null is allowed. The next get then stores a fresh empty builder, so
            // setting null acts as a reset to empty.
            set
            {
                mBLErrorMessages = value;
            }
        }
    }
}
