using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Result class - holds an individual sample results
    /// </summary>
    [DataContract]
    public class Result
    {
        /// <summary>
        /// Both lists are created lazily by their getters, so callers never see null even after
        /// deserialization, which skips field initialisers and constructors.
        /// </summary>
        private List<DataPair> mResultDataPairs;
        private List<DataPair> mInputDataPairs;

        /// <summary>
        /// ID
        /// </summary>
        [DataMember]
        public int ID
        {
            get;
            set;
        }

        /// <summary>
        /// ReferenceDensity - target density of the sample at base temperature
        /// </summary>
        [DataMember]
        public float ReferenceDensity
        {
            get;
            set;
        }

        /// <summary>
        /// InputDataPairs - list of (at least) five temperature / density pairs
        /// </summary>
        [DataMember]
        public List<DataPair> InputDataPairs
        {
            // A getter that meets null, whether unset or assigned null, creates and keeps an empty
            // list, so reading the property never returns null.
            get
            {
                if (mInputDataPairs == null)
                {
                    mInputDataPairs = new List<DataPair>();
                }
                return mInputDataPairs;
            }
            set
            {
                // Assigning null is allowed; the next read replaces it with a new empty list
                // rather than returning null.
                mInputDataPairs = value;
            }
        }

        /// <summary>
        /// ResultDataPairs - list of zero or more temperature / density pairs calculated temperatures
        /// </summary>
        [DataMember]
        public List<DataPair> ResultDataPairs
        {
            // Same lazy rule as InputDataPairs: an empty list is created on first read, so zero
            // results is an empty list, not null.
            get
            {
                if (mResultDataPairs == null)
                {
                    mResultDataPairs = new List<DataPair>();
                }
                return mResultDataPairs;
            }
            set
            {
                mResultDataPairs = value;
            }
        }

        /// <summary>
        /// CoefA - algorithm coeffecient A
        /// </summary>
        [DataMember]
        public float CoefA
        {
            // The four coefficients are stored as float, so values carry about seven significant
            // digits; copying them into RCCT3AdvanceCoefficients keeps that precision.
            get;
            set;
        }

        /// <summary>
        /// CoefB - algorithm coeffecient B
        /// </summary>
        [DataMember]
        public float CoefB
        {
            get;
            set;
        }

        /// <summary>
        /// CoefC - algorithm coeffecient C
        /// </summary>
        [DataMember]
        public float CoefC
        {
            get;
            set;
        }

        /// <summary>
        /// CoefD - algorithm coeffecient D
        /// </summary>
        [DataMember]
        public float CoefD
        {
            get;
            set;
        }

        /// <summary>
        /// FitError - fit error for temperature / density pairs (in kg/m<sup>3</sup>)
        /// </summary>
        [DataMember]
        public float FitError
        {
            get;
            set;
        }

        /// <summary>
        /// TemperatureError - error in target density calculated temperature (in degrees C)
        /// </summary>
        [DataMember]
        public float TemperatureError
        {
            get;
            set;
        }

        /// <summary>
        /// DensityError - error in target density calculated density (in kg/m<sup>3</sup>)
        /// </summary>
        [DataMember]
        public float DensityError
        {
            get;
            set;
        }

        /// <summary>
        /// TotalError - combined temperature and/or density error 
        /// </summary>
        [DataMember]
        public float TotalError
        {
            get;
            set;
        }
    }
}
