namespace Welbetor.IA.SELVATRA.Verification.Datatypes
{
    using System.Runtime.Serialization;



    /// <summary>
    /// EnumKFactorUnitType
    /// </summary>
    [DataContract]
    public enum EnumKFactorUnitType
    {
        /// <summary>
        /// NAN
        /// </summary>
        [EnumMember]
        KFactorUnit_NAN = 0,
        /// <summary>
        /// pulses per liter
        /// </summary>
        [EnumMember]
        KFactorUnit_pl = 1,
        /// <summary>
        /// pulses per US gallons
        /// </summary>
        [EnumMember]
        KFactorUnit_pUSgal = 2,
        /// <summary>
        /// pulses per UK gallons
        /// </summary>
        [EnumMember]
        KFactorUnit_pUKgal = 3,
        /// <summary>
        /// pulses per cubic meter
        /// </summary>
        [EnumMember]
        KFactorUnit_pm3 = 4
    }
}
