/*
 * Defines the material choices and the setup record for a primary device, which pairs a device
 * type fixed at construction with diameter, temperature and material.
 */
using System;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Datatypes.Data;

namespace Welbetor.IA.Fcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    /// <summary>
    /// Materials carry localized YDisplay labels; StainlessSteel304 is 0 and so becomes the value
    /// of any unset Material.
    /// </summary>
    public enum Materials
    {
        [YDisplay("304 Stainless Steel", Name = "StainlessSteel304", ResourceType = typeof (Resource.Properties.Resources))]
        StainlessSteel304 = 0,
        [YDisplay("316 Stainless Steel", Name = "StainlessSteel316", ResourceType = typeof (Resource.Properties.Resources))]
        StainlessSteel316 = 1,
        [YDisplay("Carbon Steel", Name = "CarbonSteel", ResourceType = typeof (Resource.Properties.Resources))]
        CarbonSteel = 2,
        [YDisplay("Hastelloy C", Name = "HastelloyC", ResourceType = typeof (Resource.Properties.Resources))]
        HastelloyC = 3,
        [YDisplay("Monel", Name = "Monel", ResourceType = typeof (Resource.Properties.Resources))]
        Monel = 4,
    }

    [DataContract]
    public class PrimaryDeviceSetupInfo
    {
        /// <summary>
        /// Set only by the constructor and exposed read-only, so in code the device type cannot
        /// change after creation; only deserialization writes it otherwise.
        /// </summary>
        [DataMember]
        PrimaryDeviceTypeInfo typeInfo;

        public PrimaryDeviceTypeInfo TypeInfo
        {
            get { return typeInfo; }
        }
        [DataMember]
        public DiameterDataValue Diameter { get; set; }
        [DataMember]
        public TemperatureDataValue Temperature { get; set; }
        [DataMember]
        public Materials Material { get; set; }

        public PrimaryDeviceSetupInfo(PrimaryDeviceTypeInfo primaryDeviceTypeInfo)
        {
            // Rejects null so TypeInfo is set for objects built in code; DataContractSerializer
            // creates objects without running constructors, so a deserialized instance takes
            // whatever the data holds.
            if (primaryDeviceTypeInfo == null)
            {
                throw new ArgumentNullException("primaryDeviceTypeInfo");
            }
            typeInfo = primaryDeviceTypeInfo;
        }
    }
}
