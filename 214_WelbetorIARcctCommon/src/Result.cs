namespace Welbetor.IA.Rcct.Common
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// This holds one coefficient fit: the input pairs, the fitted pairs, coefficients A to D and
    /// the error terms.
    /// </summary>
    [DataContract]
    public class Result
    {
        private List<DataPair> mResultDataPairs;
        private List<DataPair> mInputDataPairs;

        /// <summary>
        /// get/ set ID
        /// </summary>
        [DataMember]
        public int ID { get; set; }

        /// <summary>
        /// getter and setter for ReferenceDensity
        /// </summary>
        [DataMember]
        public float ReferenceDensity { get; set; }

        /// <summary>
        /// getter and setter for InputDataPairs
        /// </summary>
        [DataMember]
        public List<DataPair> InputDataPairs
        { 
            get
            {
                // The list is created lazily because the data contract serializer skips
                // constructors and there is no setter. Callers add to the returned list directly.
                if (this.mInputDataPairs == null)
                {
                    this.mInputDataPairs = new List<DataPair>();
                }
                return this.mInputDataPairs;
            }            
        }

        /// <summary>
        /// getter and setter ResultDataPairs
        /// </summary>
        [DataMember]
        public List<DataPair> ResultDataPairs
        {
            get
            {
                // This follows the same lazy rule as InputDataPairs, so the getter never returns
                // null.
                if (this.mResultDataPairs == null)
                {
                    this.mResultDataPairs = new List<DataPair>();
                }
                return this.mResultDataPairs;
            }
            
        }

        /// <summary>
        /// getter and setter for CoefA
        /// </summary>
        [DataMember]
        public float CoefA{ get; set; }

        /// <summary>
        /// getter and setter for CoefB
        /// </summary>
        [DataMember]
        public float CoefB { get; set; }

        /// <summary>
        /// getter and setter for CoefC
        /// </summary>
        [DataMember]
        public float CoefC { get; set; }

        /// <summary>
        /// getter and setter for CoefD
        /// </summary>
        [DataMember]
        public float CoefD { get; set; }

        /// <summary>
        /// getter and setter for FitError
        /// </summary>
        [DataMember]
        public float FitError { get; set; }

        /// <summary>
        /// getter and setter for TemperatureError
        /// </summary>
        [DataMember]
        public float TemperatureError { get; set; }

        /// <summary>
        /// getter and setter for DensityError
        /// </summary>
        [DataMember]
        public float DensityError { get; set; }

        /// <summary>
        /// getter and setter for TotalError
        /// </summary>
        [DataMember]
        public float TotalError { get; set; }
    }
}
