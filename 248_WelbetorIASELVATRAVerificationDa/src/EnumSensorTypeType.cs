namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System; 
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumSensorTypeType
    /// </summary>
    [DataContract]
    public enum EnumSensorTypeType
    {
        /// <summary>
        /// NAN
        /// </summary>
        [EnumMember]
        SensorType_NAN = 8,

        /// <summary>
        /// General Type
        /// </summary>
        [EnumMember]
        SensorType_GeneralType = 0,

        /// <summary>
        /// General Type with Temperature Sensor
        /// </summary>
        [EnumMember]
        SensorType_GeneralTypeWithTempSensor = 1,

        /// <summary>
        /// High Temperature Type</summary>
        [EnumMember]
        SensorType_HighTemperatureType = 2,

        /// <summary>
        /// High Temperature Type with Temperature Sensor
        /// </summary>
        [EnumMember]
        SensorType_HighTemperatureTypeWithTempSensor = 3,

        /// <summary>
        /// Cryogenic Type
        /// </summary>
        [EnumMember]
        SensorType_CryogenicType = 4,

        /// <summary>
        /// Cryogenic Type with Temperature Sensor
        /// </summary>
        [EnumMember]
        SensorType_CryogenicTypeWithTempSensor = 5,

        /// <summary>
        /// Long Neck Type
        /// </summary>
        [EnumMember]
        SensorType_LongNeckType = 6,

        /// <summary>
        /// Long Neck Type with Temperature Sensor
        /// </summary>
        [EnumMember]
        SensorType_LongNeckTypeWithTempSensor = 7
    }
}
