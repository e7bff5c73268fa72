using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Class representing a response from a start downloading request for RCCT 3.0 advance unit sets.
    /// </summary>
    [DataContract]
    public class RCCT3AdvanceDownloadResponse : DownloadResponse
    {        
        private List<RCCT3AdvanceCoefficients> mCoefficients;

        /// <summary>
        /// A collection of the RCCT 3.0 advance unit set objects which is the focus of the current downloading operation.
        /// </summary>
        [DataMember]
        public List<RCCT3AdvanceCoefficients> Coefficients
        {
            get
            {
                // The field may be null after deserialization or after the setter receives null,
                // so the getter creates an empty list on demand. Callers therefore never get null
                // back and can add to the list directly.
                if (this.mCoefficients == null)
                {
                    this.mCoefficients = new List<RCCT3AdvanceCoefficients>();
                }

                return this.mCoefficients;
            }
            set
            {
                this.mCoefficients = value;
            }
        }
    }
}
