/*
 * Serializable data holders that describe a connected device. DeviceInfoModel pairs a name with a
 * text value, and SensorConstantMode adds a unit to that pair. DeviceBasicInformationModel gathers
 * many such pairs and a few flags into one record. None of the classes has logic; every member is
 * a plain auto-property that callers fill and read.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [Serializable]
    public class DeviceInfoModel
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }


    /// <summary>
    /// This is the same name and value pair as DeviceInfoModel, plus a unit text. It is used below
    /// for NominalSize, Zero, PVSpan, PVDamping and VelocityCheck.
    /// </summary>
    [Serializable]
    public class SensorConstantMode
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string Unit { get; set; }
    }

    [Serializable]
    public class DeviceBasicInformationModel
    {
        public bool IsRemote { get; set; }

        public int TransmitterType { get; set; }

        /// <summary>
        /// The class does not create this list, so it is null until a caller assigns one. The other
        /// reference-typed members also start as null.
        /// </summary>
        public List<DeviceInfoModel> ModelSuffixCode { get; set; }

        public DeviceInfoModel IOType { get; set; }

        public DeviceInfoModel LowMF { get; set; }

        public DeviceInfoModel HighMF { get; set; }

        public SensorConstantMode NominalSize { get; set; }

        public SensorConstantMode Zero { get; set; }

        public DeviceInfoModel MainBoardRevision { get; set; }

        public DeviceInfoModel SensorBoardRevision { get; set; }

        public DeviceInfoModel IndicatorBoardRevision { get; set; }

        public DeviceInfoModel Tag { get; set; }

        public DeviceInfoModel SerialNoTransmitter { get; set; }

        public DeviceInfoModel SerialNoFlowSensor { get; set; }

        public DeviceInfoModel  OperationTime { get; set; }

        public SensorConstantMode  PVSpan { get; set; }

        public SensorConstantMode  PVDamping { get; set; }

        public SensorConstantMode  VelocityCheck { get; set; }

        /// <summary>
        /// DC噪声裁剪
        /// </summary>
        public bool IsDCNoiseCutOn { get; set; }

        public bool SensorIsCapacityType { get; set; }

        /// <summary>
        /// 标称口径大于400
        /// </summary>
        public bool IsNominalSizeOver400 { get; set; }

        /// <summary>
        /// Compared with the last result's value when deciding whether the device info changed.
        /// </summary>
        public bool IsEDf { get; set; }
    }
}
