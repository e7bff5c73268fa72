using System.Runtime.Serialization;

namespace Welbetor.RCCT.Common
{
    /// <summary>
    /// RCCT3AdvanceCoefficients class - holds a single currently set of customer coefficients (A - D) for an individual product, updated by a parameter archive for example.
    /// </summary>
    [DataContract]
    public class RCCT3AdvanceCoefficients
    {
        /// <summary>
        /// ID of the coefficient set
        /// </summary>
        [DataMember]
        public int ID
        {
            // ID identifies the coefficient set and corresponds to Result.ID, so the fitted values
            // can be matched to their sample.
            get;
            set;
        }

        /// <summary>
        /// CoefA algorithm constant
        /// </summary>
        [DataMember]
        public float CoefA
        {
            // Kept as float, like the Result coefficients, so a set copied from a Result stays
            // bit-for-bit the same.
            get;
            set;
        }

        /// <summary>
        /// CoefB algorithm constant
        /// </summary>
        [DataMember]
        public float CoefB
        {
            get;
            set;
        }

        /// <summary>
        /// CoefC algorithm constant
        /// </summary>
        [DataMember]
        public float CoefC
        {
            get;
            set;
        }

        /// <summary>
        /// CoefD algorithm constant
        /// </summary>
        [DataMember]
        public float CoefD
        {
            get;
            set;
        }
    }
}
