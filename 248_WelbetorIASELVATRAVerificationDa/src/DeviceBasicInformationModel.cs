/*
 * Holds a device's identity and setup as serializable data: coded strings, typed enum values, and
 * name/value pairs exposed as properties. StringType is a name/value pair and StringUnitType adds
 * a unit; of the model's properties, only KFactor uses the unit form. The string fields start as
 * empty strings, and NominalSizeEnum and BodyTypeEnum start at their NAN members. ModelSuffixCode
 * and every pair property stay null until assigned.
 */
using System;
using System.Collections.Generic;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    [Serializable]
    public class StringType
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    [Serializable]
    public class StringUnitType
    {
        public string Name{ get; set; }
        public string Value{ get; set; }
        public string Unit{ get; set; }
    }

    [Serializable]
    public class DeviceBasicInformationModel
    {
        /// <summary>
        /// Six numbered sensor codes and six TS codes sit in separate fields rather than arrays, so
        /// reading all of them means naming each field; each starts empty, not null.
        /// </summary>
        public string SensorMSCode1 = string.Empty;
        public string SensorMSCode2 = string.Empty;
        public string SensorMSCode3 = string.Empty;
        public string SensorMSCode4 = string.Empty;
        public string SensorMSCode5 = string.Empty;
        public string SensorMSCode6 = string.Empty;
        public string TSMSCode1 = string.Empty;
        public string TSMSCode2 = string.Empty;
        public string TSMSCode3 = string.Empty;
        public string TSMSCode4 = string.Empty;
        public string TSMSCode5 = string.Empty;
        public string TSMSCode6 = string.Empty;
        public string TagStr = string.Empty;
        public string LongTagStr = string.Empty;
        public EnumNominalSizeType NominalSizeEnum = EnumNominalSizeType.NominalSize_NAN;
        /// <summary>
        /// Defaults to BodyType_NAN until the device reports a value.
        /// </summary>
        public EnumBodyTypeType BodyTypeEnum = EnumBodyTypeType.BodyType_NAN;
        /// <summary>
        /// Unlike the two fields above, SensorTypeEnum and KFactorUnitEnum have no initializer, so
        /// they start at their enum's value 0.
        /// </summary>
        public EnumSensorTypeType SensorTypeEnum;
        public EnumKFactorUnitType KFactorUnitEnum;

        public bool IsRemote { get; set; }

        /// <summary>
        /// Null until assigned, so check it before iterating.
        /// </summary>
        public List<StringType> ModelSuffixCode { get; set; }

        public StringType StyleCode { get; set; }
        public StringType TransmitterStyleCode { get; set; }
        public StringType Tag { get; set; }
        public StringType NominalSize { get; set; }
        public StringType DetectorSN { get; set; }
        public StringType TransmitterSN { get; set; }
        public StringType BodyType { get; set; }
        public StringType SensorType { get; set; }
        public StringType OperationTime { get; set; }
        public StringUnitType KFactor { get; set; }
        public StringType DisplayKFactor { get; set; }
        public StringType AmpUnitAssyPN { get; set; }
        public StringType PreAmpAssyPN { get; set; }
        public StringType DisplayAssyPN { get; set; }
        public StringType FirmwareRev { get; set; }
        public StringType HardwareRev { get; set; }
        public StringType CommunicationType { get; set; }
        public StringType SensorAssyPN { get; set; }
        public StringType ReleaseDate { get; set; }
    }
}
