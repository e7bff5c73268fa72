/*
 * Describes the primary device: a type given only through the constructor, plus diameter,
 * temperature and material as in PipeSetupInfo. The constructor rejects a null type, but
 * deserialization skips it, so a payload without typeInfo yields a null TypeInfo.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Data;

namespace Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    [DataContract]
    public class PrimaryDeviceSetupInfo
    {
        [DataMember]
        private PrimaryDeviceTypeInfo typeInfo; 
        
        public PrimaryDeviceTypeInfo TypeInfo { get { return typeInfo; } }

        [DataMember]
        public DiameterDataValue Diameter { get; set; } = null;
      
        [DataMember]
        public TemperatureDataValue Temperature { get; set; } = null;

        [DataMember]
        public Materials Material { get; set; } = Materials.None;

        public PrimaryDeviceSetupInfo(PrimaryDeviceTypeInfo primaryDeviceTypeInfo)
        {
            if (primaryDeviceTypeInfo == null)
            {
                throw new ArgumentNullException("primaryDeviceTypeInfo");
            }
            
            typeInfo = primaryDeviceTypeInfo;
        }
    }
}
