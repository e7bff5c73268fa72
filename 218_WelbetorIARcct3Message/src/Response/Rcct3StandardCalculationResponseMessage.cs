/*
 * Carries the outcome of a standard calculation with the same data members as the advanced
 * response, so consumers can handle both alike. Every list and the error text buffer is created
 * lazily in its getter, so neither a new instance nor a deserialized one ever hands out null. Only
 * the buffer has a setter; the lists are changed in place.
 */
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct3.Message.Response
{
    [DataContract]
    public class Rcct3StandardCalculationResponseMessage : Rcct3BaseResponseMessage
    {
        private List<IDReference> mIDReferences;
        private List<Result> mResultData;
        private List<UIErrorMessage> mUIErrorMessages;
        /// <summary>
        /// Text for business-logic errors builds up here through Append calls on the builder that
        /// BLErrorMessages returns.
        /// </summary>
        private StringBuilder mBLErrorMessages;

        public Rcct3StandardCalculationResponseMessage()
            : base()
        {
        }

        [DataMember]
        public List<IDReference> IDReferences
        {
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
            // The result list is created on first read; because the property has no setter, the
            // serializer fills this same list through the getter.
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
            // Returns the stored builder, or stores and returns a new empty one when the field is
            // null.
            get
            {
                if (mBLErrorMessages == null)
                {
                    mBLErrorMessages = new StringBuilder();
                }
                return mBLErrorMessages;
            }
            // A null value is accepted here; the getter replaces it with an empty builder on the
            // next read.
            set
            {
                mBLErrorMessages = value;
            }
        }
    }
}
