/*
 * Holds an ID, a reference density and two float coefficients as data contract members; every
 * property is public read/write and stays zero until assigned.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common
{
    /// <summary>
    /// Define the Standard Coefficients Data type
    /// </summary>
    [DataContract]
    public class StandardCoefficients
    {
        [DataMember]
        public int ID
        {
            get;
            set;
        }

        [DataMember]
        public float ReferenceDensity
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
    }
}
