using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// This class contains the property for Reference Density, Coefficient A and Coefficient B and contains the
    /// Input Data Pairs.
    /// Initializes the new instance of Calculation containing the ID and Input Data Pairs.
    /// </summary>
    [DataContract]
    public class Calculation
    {
        #region Private Members
        /// <summary>
        /// The list is created lazily by InputDataPairs and is never exposed as null.
        /// </summary>
        private List<DataPair> mInputDataPairs;
        #endregion Private Members

        #region Public Methods

        /// <summary>
        /// This class contains the property for Reference Density, Coefficient A and Coefficient B and contains the
        /// Input Data Pairs.
        /// Initializes the new instance of Calculation.
        /// </summary>
        public Calculation()
        { 
        }

        /// <summary>
        /// This class contains the property for Reference Density, Coefficient A and Coefficient B and contains the
        /// Input Data Pairs.
        /// Initializes the new instance of Calculation containing the ID and Input Data Pairs.
        /// </summary>
        public Calculation(List<DataPair> dataPairs)
        {
            // The entries are copied into this object's own list. Changes to the caller's list
            // afterwards do not alter it, but the DataPair objects are shared.
            InputDataPairs.AssignNew(dataPairs);
        }
        #endregion Public Methods

        #region Data Members
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public decimal? ReferenceDensity { get; set; }

        [DataMember]
        public decimal? CoefA { get; set; }

        [DataMember]
        public decimal? CoefB { get; set; }

        [DataMember]
        public bool IsUserInput { get; set; }
        #endregion Data Members

        /// <summary>
        /// Deserialization skips constructors. Because this property is get-only, the serializer
        /// reads the lazily created list through the getter and adds items to it.
        /// </summary>
        [DataMember]
        public List<DataPair> InputDataPairs
        {
            get
            {
                if (mInputDataPairs == null)
                {
                    mInputDataPairs = new List<DataPair>();
                }
                return mInputDataPairs;
            }
        }
    }
}
