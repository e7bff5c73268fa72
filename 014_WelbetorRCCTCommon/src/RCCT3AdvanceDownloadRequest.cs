using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// RCCT3AdvanceDownloadRequest class - inherits from the DownloadRequest class, contains necessary members required to perform a download of results
    /// </summary>
    [DataContract]
    public class RCCT3AdvanceDownloadRequest : DownloadRequest
    {
        /// <summary>
        /// Like Result, both lists are created lazily by their getters, so they are never null
        /// after deserialization or after null is assigned.
        /// </summary>
        private List<IDReference> mIDReferences;
        private List<RCCT3AdvanceCoefficients> mCoefficients;

        /// <summary>
        /// IDReferences - list of ID references
        /// </summary>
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
            set
            {
                mIDReferences = value;
            }
        }

        /// <summary>
        /// Coefficients - list of coefficients
        /// </summary>
        [DataMember]
        public List<RCCT3AdvanceCoefficients> Coefficients
        {
            // An empty list means no coefficient sets to download; it never signals a missing
            // value.
            get
            {
                if (mCoefficients == null)
                {
                    mCoefficients = new List<RCCT3AdvanceCoefficients>();
                }
                return mCoefficients;
            }
            set
            {
                mCoefficients = value;
            }
        }

        /// <summary>
        /// TemperatureUnit - enumerated type for temperature unit
        /// </summary>
        [DataMember]
        public EnumUnit TemperatureUnit
        {
            // Unit keys are sent as EnumUnit values; they are expected to be keys from the
            // UnitDetail lists for the matching quantity.
            get;
            set;
        }

        /// <summary>
        /// DensityUnit - enumerated type for density unit
        /// </summary>
        [DataMember]
        public EnumUnit DensityUnit
        {
            get;
            set;
        }

        /// <summary>
        /// ConcentrationUnit - enumerated type for concentration unit
        /// </summary>
        [DataMember]
        public EnumUnit ConcentrationUnit
        {
            get;
            set;
        }
    }
}
