/*
 * Holds one sub-band's readings for the maintenance replies: its index, three double signal values
 * and four integer latch band numbers. DataContractSerializer sends only the DataMember
 * properties, while Serializable also admits the type to binary serialization.
 */
using System;
using System.Runtime.Serialization;
namespace Welbetor.IA.SELVATRA.Maintenance.Datatypes
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class BandData
    {
        [System.Runtime.Serialization.DataMember]
        public int SubBand { get; set; }

        [System.Runtime.Serialization.DataMember]
        public double SiganlA { get; set; }

        [System.Runtime.Serialization.DataMember]
        public double SiganlB { get; set; }

        [System.Runtime.Serialization.DataMember]
        public double SiganlC { get; set; }

        /// <summary>
        /// The four latch band fields are plain ints with no range check in this class.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int LatchBasicBand { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int LatchMaxBand { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int LatchNoiseBand1 { get; set; }

        [System.Runtime.Serialization.DataMember]
        public int LatchNoiseBand2 { get; set; }
    }
}
