using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
namespace Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response
{
    /// <summary>
    /// Represents dtm response message to RestorePrameters
    /// </summary>
    [DataContract]
    public sealed class RestoreParametersResponse : AdvancedFunctionDtmResponseMessage 
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isSuccess"></param>
        public RestoreParametersResponse(bool isSuccess)
        {
            // Only the success flag is set here; every mismatch flag stays false and every string
            // and list stays null until assigned.
            IsSucessuful = isSuccess;
        }
        /// <summary>
        /// Gets whether restore was sucessuful or not
        /// </summary>
        [DataMember]
        public bool IsSucessuful {get;set;}
        /// <summary>
        /// Gets whether sensor type in device mismatch with restored file or not
        /// </summary>
        [DataMember]
        public bool IsSensorTypeMismatch { get; set; }
        /// <summary>
        /// Gets whether units between device and restored file is different
        /// </summary>
        [DataMember]
        public bool IsUnitsCompatible { get; set; }
        /// <summary>
        /// Gets whether Io type of device is diffrent between device and restored file is different
        /// </summary>
        [DataMember]
        public bool IsIOTypeMismatch { get; set; }
        /// <summary>
        /// Gets the details of restore parameter fail
        /// </summary>
        [DataMember]
        public string Details { get; set; }
        /// <summary>
        /// Gets the mscode of device of restored file to dtm
        /// </summary>
        [DataMember]
        public string MSCode { get; set; }
        /// <summary>
        /// Gets the tag of device of restored file to dtm
        /// </summary>
        [DataMember]
        public string TagNumber { get; set; }
        /// <summary>
        /// Gets the serial number of device of restored file to dtm
        /// </summary>
        [DataMember]
        public string SerialNumber { get; set; }
        /// <summary>
        /// Gets the Frimware rev of device of restored file to dtm
        /// </summary>
        [DataMember]
        public string FirmwareRevision { get; set; }
        /// <summary>
        /// Gets the Hardware rev of device of restored file to dtm
        /// </summary>
        [DataMember]
        public string HardwareRevision { get; set; }
        /// <summary>
        /// Gets the Io configuration of device of restored file to dtm
        /// </summary>
        [DataMember]
        public string IOConfiguration { get; set; }
        /// <summary>
        /// Gets the Sensor type of device of restored file to dtm
        /// </summary>
        [DataMember]
        public string SensorType { get; set; }
       /// <summary>
        /// Gets the Output select types of device of restored file to dtm
       /// </summary>
        [DataMember]
        public List<OutputSelectTypes> OutputSelectTypes { get; set; }
        /// <summary>
        /// Gets the Selected ouput1 of restored file of device to dtm
        /// </summary>
        [DataMember]
        public AnalogOutputSelectTypes SelectedOutput1 { get; set; }
        /// <summary>
        /// Gets the Selected ouput2 of restored file of device to dtm
        /// </summary>
        [DataMember]
        public AnalogOutputSelectTypes SelectedOutput2 { get; set; }
        /// <summary>
        /// Gets the IO related paramerts of device of restored file to dtm
        /// </summary>
        [DataMember]
        public List<RcctConfigParametersInfo> IO_InformationList { get; set; }
    }
}
