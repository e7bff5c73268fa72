/*
 * Pipe description with diameter, temperature and material. No member is required and initializers
 * don't run on deserialization, so missing members come out null, and Material comes out 0, which
 * is None.
 */
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Data;

namespace Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    [DataContract]
    public class PipeSetupInfo
    {
        [DataMember]
        public DiameterDataValue Diameter { get; set; } = null;

        [DataMember]
        public TemperatureDataValue Temperature { get; set; } = null;

        [DataMember]
        public Materials Material { get; set; } = Materials.None; 
    }
}
