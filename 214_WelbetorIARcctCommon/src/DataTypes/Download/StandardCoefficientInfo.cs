/*
 * Sealed data contract holding two float coefficients and a reference density, all given at
 * construction; the setters are private, so callers can only read them.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes.Download
{
    [DataContract]
    public sealed class StandardCoefficientInfo
    {
        [DataMember]
        public float CoefficientA { get; private set; }

        [DataMember]
        public float CoefficientB { get; private set; }

        [DataMember]
        public float ReferenceDensity { get; private set; }

        public StandardCoefficientInfo(float coefA, float coefB, float refDensity)
        {
            CoefficientA = coefA;
            CoefficientB = coefB;
            ReferenceDensity = refDensity;
        }
    }
}
