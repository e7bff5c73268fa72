using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response
{
    /// <summary>
    /// DeviceConfigurationDataResponse-Response Response
    /// </summary>
    [DataContract]
    public sealed class DeviceConfigurationDataResponse : AdvancedFunctionDtmResponseMessage
    {
        /// <summary>
        /// The parameterless constructor leaves IsSucessuful false and every string null, so a
        /// response built this way reads as a failure until properties are filled.
        /// </summary>
        public DeviceConfigurationDataResponse()
        {
        }

        public DeviceConfigurationDataResponse(bool isSuccess)
        {
           // Only the success flag is set here; Details and the identification strings stay null
           // until assigned, and each has a public setter, so any of them may be null on receipt.
           this.IsSucessuful = isSuccess;
        }

        /// <summary>
        /// Sucessful Response
        /// </summary>
        [DataMember]
        public bool IsSucessuful { get; set; }

        /// <summary>
        /// Request Response Datailas
        /// </summary>
        [DataMember]
        public string Details { get; set; }

        /// <summary>
        /// MSCode
        /// </summary>
        [DataMember]
        public string MSCode { get; set; }

        /// <summary>
        /// TagNumber
        /// </summary>
        [DataMember]
        public string TagNumber { get; set; }

        /// <summary>
        /// SerialNumber
        /// </summary>
        [DataMember]
        public string SerialNumber { get; set; }

        /// <summary>
        /// FirmwareRevision
        /// </summary>
        [DataMember]
        public string FirmwareRevision { get; set; }

        /// <summary>
        /// HardwareRevision
        /// </summary>
        [DataMember]
        public string HardwareRevision { get; set; }

        /// <summary>
        /// IOConfiguration
        /// </summary>
        [DataMember]
        public string IOConfiguration { get; set; }

        /// <summary>
        /// SensorType
        /// </summary>
        [DataMember]
        public string SensorType { get; set; }
    }
}
