using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Rcct.Common.DataTypes.Verification
{
    /// <summary>
    /// Represents newly read device information items.
    /// </summary>
    [Serializable]
    [DataContract]
    public class NewDeviceInfomationItems
    {
        /// <summary>
        /// Whether remote or not.
        /// </summary>
        [DataMember]
        private bool isRemote;

        /// <summary>
        /// Model suffix code.
        /// </summary>
        [DataMember]
        private string modelSuffixCode = string.Empty;

        /// <summary>
        /// Tag.
        /// </summary>
        private DeviceInformationModel tag;

        /// <summary>
        /// Transmitter serial number.
        /// </summary>
        private DeviceInformationModel transmitterSerialNumber;

        /// <summary>
        /// Main software revision.
        /// </summary>
        private DeviceInformationModel mainSoftwareRevision;

        /// <summary>
        /// Indicator software revsion.
        /// </summary>
        private DeviceInformationModel indicatiorSoftwareRevision;

        /// <summary>
        /// Operation time.
        /// </summary>
        private DeviceInformationModel operationtime;

        /// <summary>
        /// Sensor serial number.
        /// </summary>
        private DeviceInformationModel sensorSerialNumber;

        /// <summary>
        /// Sensor software revision.
        /// </summary>
        private DeviceInformationModel sensorSoftwareRevision;

        /// <summary>
        /// Sensor constant sk20.
        /// </summary>
        private SensorConstantModel sK20;

        /// <summary>
        /// Sensor Constant kd.
        /// </summary>
        private SensorConstantModel kD;

        /// <summary>
        /// Sensor Constant fl20.
        /// </summary>
        private SensorConstantModel fl20;

        /// <summary>
        /// Initializes a new instance of the NewDeviceInformationItems class.
        /// </summary>
        public NewDeviceInfomationItems()
        {
        }

        /// <summary>
        /// Gets or sets whether remote.
        /// </summary>
        public bool IsRemote
        {
            // This field and modelSuffixCode carry [DataMember] on the fields themselves. The
            // other members are serialized through their properties.
            get { return isRemote; }
            set { isRemote = value; }
        }

        /// <summary>
        /// Gets or sets model suffix code.
        /// </summary>
        public string ModelSuffixCode
        {
            // Starts as an empty string rather than null. A setter can still store null.
            get { return modelSuffixCode; }
            set { modelSuffixCode = value; }
        }

        /// <summary>
        /// Gets or sets tag.
        /// </summary>
        [DataMember]
        public DeviceInformationModel Tag
        {
            // The DeviceInformationModel members start as null until assigned, so readers must
            // check each one before use.
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// Gets or sets transmitter serial number.
        /// </summary>
        [DataMember]
        public DeviceInformationModel TransmitterSerialNumber
        {
            get { return transmitterSerialNumber; }
            set { transmitterSerialNumber = value; }
        }

        /// <summary>
        /// Gets or sets main software revision.
        /// </summary>
        [DataMember]
        public DeviceInformationModel MainSoftwareRevision
        {
            get { return mainSoftwareRevision; }
            set { mainSoftwareRevision = value; }
        }

        /// <summary>
        /// Gets or sets indicator software revision.
        /// </summary>
        [DataMember]
        public DeviceInformationModel IndicatiorSoftwareRevision
        {
            // The member name is used as it stands, including its spelling. It forms part of the
            // data contract, so renaming it changes the serialized name.
            get { return indicatiorSoftwareRevision; }
            set { indicatiorSoftwareRevision = value; }
        }

        /// <summary>
        /// Gets or sets operation time.
        /// </summary>
        [DataMember]
        public DeviceInformationModel Operationtime
        {
            get { return operationtime; }
            set { operationtime = value; }
        }

        /// <summary>
        /// Gets or sets sensor serial number.
        /// </summary>
        [DataMember]
        public DeviceInformationModel SensorSerialNumber
        {
            get { return sensorSerialNumber; }
            set { sensorSerialNumber = value; }
        }

        /// <summary>
        /// Gets or sets sensor software revision.
        /// </summary>
        [DataMember]
        public DeviceInformationModel SensorSoftwareRevision
        {
            get { return sensorSoftwareRevision; }
            set { sensorSoftwareRevision = value; }
        }

        /// <summary>
        /// Gets or sets sK20.
        /// </summary>
        [DataMember]
        public SensorConstantModel SK20
        {
            // SK20, KD and Fl20 hold SensorConstantModel values, which keep their Value as text.
            // Any numeric use has to parse them.
            get { return sK20; }
            set { sK20 = value; }
        }

        /// <summary>
        /// Gets or sets kD.
        /// </summary>
        [DataMember]
        public SensorConstantModel KD
        {
            get { return kD; }
            set { kD = value; }
        }

        /// <summary>
        /// Gets or sets Fl20.
        /// </summary>
        [DataMember]
        public SensorConstantModel Fl20
        {
            get { return fl20; }
            set { fl20 = value; }
        }
    }
}
