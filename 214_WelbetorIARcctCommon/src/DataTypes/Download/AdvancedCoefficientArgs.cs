/*
 * Holds four float coefficients tied to an IDReference as one data contract message; every value
 * is set once through the constructor because the setters are private.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes.Download
{
    [DataContract]
    public class AdvancedCoefficientArgs
    {
        [DataMember]
        public float CoefficientA { get; private set; }

        [DataMember]
        public float CoefficientB { get; private set; }

        [DataMember]
        public float CoefficientC { get; private set; }

        [DataMember]
        public float CoefficientD { get; private set; }

        [DataMember]
        public IDReference ID { get; private set; }

        /// <summary>
        /// Arguments map in order, from a to CoefficientA through d to CoefficientD.
        /// </summary>
        public AdvancedCoefficientArgs(IDReference id, float a, float b, float c, float d)
        {
            ID = id;
            CoefficientA = a;
            CoefficientB = b;
            CoefficientC = c;
            CoefficientD = d;
        }
    }
}
