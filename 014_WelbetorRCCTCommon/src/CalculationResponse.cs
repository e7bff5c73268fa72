using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Base class for all calculation responses
    /// </summary>
    [KnownType(typeof(RCCT3StandardCalculationResponse))]
    [KnownType(typeof(RCCT3AdvanceCalculationResponse))]
    [DataContract]
    public abstract class CalculationResponse
    {
        /// <summary>
        /// Every collection here, including the error builder, is created lazily, so a response
        /// built in one layer can be added to by another without setup.
        /// </summary>
        private List<IDReference> mIDReferences;
        private List<Result> mResultData;
        private List<UIErrorMessage> mUIErrorMessages;
        /// <summary>
        /// The builder is a data member, so the business-logic error text travels with the response
        /// to the UI along with the results.
        /// </summary>
        private StringBuilder mBLErrorMessages;

        private String mRevision;
        
        /// <summary>
        /// List of ID References used in this calculation.
        /// </summary>
        [DataMember]
        public virtual List<IDReference> IDReferences
        {
            get
            {
                if (mIDReferences == null)
                {
                    mIDReferences = new List<IDReference>();
                }
                return mIDReferences;
            }
            set
            {
                mIDReferences = value;
            }
        }

        /// <summary>
        /// Firmware revision of the device that this result is valid for
        /// </summary>
        [DataMember]
        public virtual string Revision
        {
            get
            {
                return mRevision;
            }
            set
            {
                mRevision = value;
            }
        }

        /// <summary>
        /// List of Results.  If the Calculation comes back "Out of Range" one or more Result objects in this list
        /// will have ErrorFlag set to a value other than EnumErrorFlag.Valid.
        /// </summary>
        [DataMember]
        public virtual List<Result> Results
        {
            get
            {
                // A response deserialized without a Results element yields an empty list here; an
                // empty list means no results, not that all were valid.
                if (mResultData == null)
                {
                    mResultData = new List<Result>();
                }
                return mResultData;
            }
            set
            {
                mResultData = value;
            }
        }

        /// <summary>
        /// Used to add to Result information any Error information thrown in the UI.
        /// </summary>
        [DataMember]
        public virtual List<UIErrorMessage> UIErrorMessages
        {
            get
            {
                // The UI can add its own errors to a response received from the business layer
                // without first checking the list for null.
                if (mUIErrorMessages == null)
                {
                    mUIErrorMessages = new List<UIErrorMessage>();
                }
                
                return mUIErrorMessages;
            }
            set
            {
                mUIErrorMessages = value;
            }
        }

        /// <summary>
        /// This is added by the Business Logic layer to inform the UI of any BL errors.
        /// </summary>
        [DataMember]
        public virtual StringBuilder BLErrorMessages
        {
            get
            {
                if (mBLErrorMessages == null)
                {
                    // Business-logic code can call Append on this straight away; an empty builder
                    // means no business-logic errors were reported.
                    mBLErrorMessages = new StringBuilder();
                }
                return mBLErrorMessages;
            }
            set
            {
                mBLErrorMessages = value;
            }
        }

    }

    /// <summary>
    /// Response class for standard calculations.
    /// </summary>
    [DataContract]
    public class RCCT3StandardCalculationResponse : CalculationResponse
    {
    }
}
