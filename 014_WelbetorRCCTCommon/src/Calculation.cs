using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// Class to hold members of a calculation that correspond to the member names in 
    /// the DevelopCurveExe .csv file.
    /// </summary>
    [DataContract]
    public class Calculation
    {
        /// <summary>
        /// ID, ReferenceDensity, CoefA and the input pairs map to the same-named columns of the
        /// DevelopCurveExe .csv file, as the property comments state.
        /// </summary>
        private List<DataPair> mInputDataPairs;
        private int mID;
        private float mReferenceDensity;
        private float mCoefA;

        /// <summary>
        /// Default constructor
        /// </summary>
        public Calculation()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataPairs"></param>
        public Calculation(List<DataPair> dataPairs)
        {
            // The list passed in is stored by reference, so later changes to it by the caller show
            // up in this calculation; a null argument becomes an empty list on the next read.
            this.InputDataPairs = dataPairs;
        }

        /// <summary>
        /// Corresponds to ID in DevelopCurveExe .csv file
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
        /// Corresponds to D0 in DevelopCurveExe .csv file
        /// </summary>
        [DataMember]
        public float ReferenceDensity
        {
            get
            {
                return mReferenceDensity;
            }
            set
            {
                mReferenceDensity = value;
            }
        }

        /// <summary>
        /// Corresponds to A in DevelopCurveExe .csv file
        /// </summary>
        [DataMember]
        public float CoefA
        {
            get
            {
                return mCoefA;
            }
            set
            {
                mCoefA = value;
            }
        }

        /// <summary>
        /// Collection of  DataPair objects containing X and Y inputs, along with SD
        /// for each row in DevelopCurveExe .csv file
        /// </summary>
        [DataMember]
        public List<DataPair> InputDataPairs
        {
            get
            {
                // Covers both the default constructor and deserialization, where no list was set.
                if ( mInputDataPairs == null )
                    mInputDataPairs = new List<DataPair>();
                return mInputDataPairs;
            }
            set
            {
                mInputDataPairs = value;
            }
        }
    }
}
