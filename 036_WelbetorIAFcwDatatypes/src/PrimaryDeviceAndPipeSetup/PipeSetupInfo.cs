/*
 * Pipe diameter, temperature and material held as a data contract, so all three properties are
 * serialized.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Data;

namespace Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    [DataContract]
    public class PipeSetupInfo
    {
        [DataMember]
        public DiameterDataValue Diameter { get; set; }
        [DataMember]
        public TemperatureDataValue Temperature { get; set; }
        [DataMember]
        public Materials Material { get; set; }
    }
}
