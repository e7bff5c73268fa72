/*
 * Bundles a PrimaryDeviceType, a PrimaryDeviceTypeCode and a SensorTypeCode, set once in the
 * constructor and exposed through getters only. The private fields are the data members, so the
 * serializer restores them without the constructor. KnownType lists the type of each field.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.ExpandFcw.Datatypes.PrimaryDeviceAndPipeSetup
{
    [KnownType(typeof(PrimaryDeviceTypeCode))]
    [KnownType(typeof(PrimaryDeviceType))]
    [KnownType(typeof(SensorTypeCode))]
    [DataContract]
    public class PrimaryDeviceTypeInfo
    {
        [DataMember]
        private PrimaryDeviceType type;

        [DataMember]
        private PrimaryDeviceTypeCode primaryDeviceTypeCode;

        [DataMember]
        private SensorTypeCode sensorTypeCode;

        public PrimaryDeviceTypeCode PrimaryDeviceTypeCode
        {
            get
            {
                return primaryDeviceTypeCode;
            }
        }

        public PrimaryDeviceType Type
        {
            get
            {
                return type;
            }
        }

        public SensorTypeCode SensorTypeCode
        {
            get
            {
                return sensorTypeCode;
            }
        }
        
        /// <summary>
        /// Nothing is checked: null codes pass through, and nothing ties the code to the type, so
        /// Venturi paired with any PrimaryDeviceTypeCode is kept as given.
        /// </summary>
        public PrimaryDeviceTypeInfo(PrimaryDeviceType primaryDeviceType, PrimaryDeviceTypeCode deviceTypeCode, SensorTypeCode sensorType)
        {
            type = primaryDeviceType;
            primaryDeviceTypeCode = deviceTypeCode;
            sensorTypeCode = sensorType;
        }
    }
}
