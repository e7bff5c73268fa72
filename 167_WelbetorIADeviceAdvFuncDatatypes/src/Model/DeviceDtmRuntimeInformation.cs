/*
 * Holds descriptive runtime details of a device as eight string properties, each serialized as a
 * data member.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Model
{
    [DataContract]
    public class DeviceDtmRuntimeInformation
    {
        /// <summary>
        /// No member is marked required and the class does no validation, so any of these
        /// properties can be null after deserialization when its member is absent.
        /// </summary>
        [DataMember]
        public string DeviceTypeID
        {
            get;
            set;
        }

        [DataMember]
        public string DeviceTypeName
        {
            get;
            set;
        }

        [DataMember]
        public string DtmRootPath
        {
            get;
            set;
        }

        [DataMember]
        public string HardwareRevision
        {
            get;
            set;
        }

        [DataMember]
        public string ManufacturerID
        {
            get;
            set;
        }

        [DataMember]
        public string ProtocolID
        {
            get;
            set;
        }

        [DataMember]
        public string SoftwareRevision
        {
            get;
            set;
        }

        [DataMember]
        public string SupportLevel
        {
            get;
            set;
        }
    }
}
