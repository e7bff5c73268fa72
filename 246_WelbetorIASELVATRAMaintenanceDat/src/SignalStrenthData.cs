/*
 * Describes one point of the signal-strength scan carried in
 * ReadSignalStrengthDataResponseMessage: a frequency section, a sub-band index, three double
 * signal values as in BandData, and a further double, NJLS. FrequencySections is registered as a
 * known type for the serializer.
 */
using System;
using System.Runtime.Serialization;
namespace Welbetor.IA.SELVATRA.Maintenance.Datatypes
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    [System.Runtime.Serialization.KnownType(typeof(FrequencySections))]
    public class SignalStrenthData
    {
        [System.Runtime.Serialization.DataMember]
        public FrequencySections Frequency { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int SubBand{ get; set; }

        [System.Runtime.Serialization.DataMember]
        public double SiganlA { get; set; }

        [System.Runtime.Serialization.DataMember]
        public double SiganlB { get; set; }

        [System.Runtime.Serialization.DataMember]
        public double SiganlC { get; set; }

        [System.Runtime.Serialization.DataMember]
        public double NJLS { get; set; }
    }
}
