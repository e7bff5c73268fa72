/*
 * Holds an integer ID and four float coefficients, CoefA to CoefD, as data contract members, so
 * DataContractSerializer writes and reads each one; every property is public read/write and stays
 * zero until assigned.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Define Advance Coefficients Data type
    /// </summary>
    [DataContract]
    public class AdvanceCoefficients
    {
        [DataMember]
        public int ID
        {
            get;
            set; 
        }

        [DataMember]
        public float CoefA
        {
            get;
            set;
        }

        [DataMember]
        public float CoefB
        {
            get;
            set;
        }

        [DataMember]
        public float CoefC
        {
            get;
            set;
        }

        [DataMember]
        public float CoefD
        {
            get;
            set;
        }
    }
}
