namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumPulseStatusSelectType
    /// </summary>
    [DataContract]
    public enum EnumPulseStatusSelectType
    {
        /// <summary>
        /// NAN
        /// </summary>
        [EnumMember]
        PulseStatusSelect_NAN = 0,

        /// <summary>
        /// Off
        /// </summary>
        [EnumMember]
        PulseStatusSelect_Off = 1,

        /// <summary>
        /// Scaled pulse
        /// </summary>
        [EnumMember]
        PulseStatusSelect_ScaledPulse = 2,

        /// <summary>
        /// Unscaled pulse
        /// </summary>
        [EnumMember]
        PulseStatusSelect_UnScaledPulse = 3,

        /// <summary>
        /// Frequency
        /// </summary>
        [EnumMember]
        PulseStatusSelect_Frequency = 4,

        /// <summary>
        /// Alarm
        /// </summary>
        [EnumMember]
        PulseStatusSelect_Alarm = 5,

        /// <summary>
        /// Limit Switch
        /// </summary>
        [EnumMember]
        PulseStatusSelect_LimitSwitch = 6
    }
}
