using Welbetor.IA.SELVATRA.Verification.Datatypes;
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    /// <summary>
    /// Magnetic Flowmeter Body Type 
    /// implyed Type:PKT
    /// </summary>
    [DataContract]
    public enum EnumBodyTypeType
    {
        /// <summary>
        /// Unkonwn
        /// </summary>
        [EnumMember]
        BodyType_NAN = 7,
        /// <summary>
        /// General
        /// </summary>
        [EnumMember]
        BodyType_General_type = 0,

        /// <summary>
        /// One Size Reduced Bore
        /// </summary>
        [EnumMember]
        BodyType_OneSizeReducedBoreType = 1,

        /// <summary>
        /// Two Size Reduced Bore
        /// </summary>
        [EnumMember]
        BodyType_TwoSizeReducedBoreType = 2,

        /// <summary>
        /// High Pressure
        /// </summary>
        [EnumMember]
        BodyType_HighPressureType = 4,

        /// <summary>
        /// Dual Sensor
        /// </summary>
        [EnumMember]
        BodyType_DualSensorType = 6,
    }
}
