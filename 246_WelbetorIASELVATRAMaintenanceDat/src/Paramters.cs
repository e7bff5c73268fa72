/*
 * Declares the enumerations that maintenance messages exchange, each marked for data-contract
 * serialization so its members travel by their declared names. FrequencyStrenghTypes and
 * FrequencySections list the same nineteen frequency bands in the same order, from 9600–19200 down
 * to 0.037–0.073, and only the first attaches numeric bounds to each band through
 * FrequencyStrengh. The other enums cover noise-balance mode, latch switch, tuning-at-zero status,
 * and prognosis selection and type.
 */
namespace Welbetor.IA.SELVATRA.Maintenance.Datatypes
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum FrequencyStrenghTypes
    {
        /// <summary>
        /// Each band's first bound is half its second and equals the next band's second, so the
        /// bands tile the range by halving; below 9.375 the bounds are rounded to three decimals,
        /// e.g. 9.375 / 2 = 4.6875 is written 4.688.
        /// </summary>
        [FrequencyStrengh(9600, 19200)]
        [EnumMember]
        Frequency_9600_19200,
        [FrequencyStrengh(4800, 9600)]
        [EnumMember]
        Frequency_4800_9600,
        [FrequencyStrengh(2400, 4800)]
        [EnumMember]
        Frequency_2400_4800,
        [FrequencyStrengh(1200, 2400)]
        [EnumMember]
        Frequency_1200_2400,
        [FrequencyStrengh(600, 1200)]
        [EnumMember]
        Frequency_600_1200,
        [FrequencyStrengh(300, 600)]
        [EnumMember]
        Frequency_300_600,
        [FrequencyStrengh(150, 300)]
        [EnumMember]
        Frequency_150_300,
        [FrequencyStrengh(75, 150)]
        [EnumMember]
        Frequency_75_150,
        /// <summary>
        /// From here the bounds are fractional, which the member names write with "dot", so
        /// Frequency_37dot5_75 carries 37.5 and 75.
        /// </summary>
        [FrequencyStrengh(37.5, 75)]
        [EnumMember]
        Frequency_37dot5_75,
        [FrequencyStrengh(18.75, 37.5)]
        [EnumMember]
        Frequency_18dot75_37dot5,
        [FrequencyStrengh(9.375, 18.75)]
        [EnumMember]
        Frequency_9dot375_18dot75,
        [FrequencyStrengh(4.688, 9.375)]
        [EnumMember]
        Frequency_4dot688_9dot375,
        [FrequencyStrengh(2.344, 4.688)]
        [EnumMember]
        Frequency_2dot344_4dot688,
        [FrequencyStrengh(1.172, 2.344)]
        [EnumMember]
        Frequency_1dot172_2dot344,
        [FrequencyStrengh(0.586, 1.172)]
        [EnumMember]
        Frequency_0dot586_1dot172,
        [FrequencyStrengh(0.293, 0.586)]
        [EnumMember]
        Frequency_0dot293_0dot586,
        [FrequencyStrengh(0.146, 0.293)]
        [EnumMember]
        Frequency_0dot146_0dot293,
        [FrequencyStrengh(0.073, 0.146)]
        [EnumMember]
        Frequency_0dot073_0dot146,
        [FrequencyStrengh(0.037, 0.073)]
        [EnumMember]
        Frequency_0dot037_0dot073
    }

    [DataContract]
    public enum FrequencySections
    {
        /// <summary>
        /// Neither this enum nor FrequencyStrenghTypes gives explicit values, so both number their
        /// members 0 to 18 in the same order and a cast between them keeps the same band name.
        /// </summary>
        [EnumMember]
        Frequency_9600_19200,
        [EnumMember]
        Frequency_4800_9600,
        [EnumMember]
        Frequency_2400_4800,
        [EnumMember]
        Frequency_1200_2400,
        [EnumMember]
        Frequency_600_1200,
        [EnumMember]
        Frequency_300_600,
        [EnumMember]
        Frequency_150_300,
        [EnumMember]
        Frequency_75_150,
        [EnumMember]
        Frequency_37dot5_75,
        [EnumMember]
        Frequency_18dot75_37dot5,
        [EnumMember]
        Frequency_9dot375_18dot75,
        [EnumMember]
        Frequency_4dot688_9dot375,
        [EnumMember]
        Frequency_2dot344_4dot688,
        [EnumMember]
        Frequency_1dot172_2dot344,
        [EnumMember]
        Frequency_0dot586_1dot172,
        [EnumMember]
        Frequency_0dot293_0dot586,
        [EnumMember]
        Frequency_0dot146_0dot293,
        [EnumMember]
        Frequency_0dot073_0dot146,
        [EnumMember]
        Frequency_0dot037_0dot073
    }

    [DataContract]
    public enum NoiseBalanceModes
    {
        /// <summary>
        /// Unknown is declared last, so default(NoiseBalanceModes) is Auto, not Unknown.
        /// </summary>
        [EnumMember]
        Auto,
        [EnumMember]
        Manual,
        [EnumMember]
        Unknown
    }

    [DataContract]
    public enum LatchSwitchTypes
    {
        /// <summary>
        /// NOT_LATCHED has value 0, so it is what an unset field holds.
        /// </summary>
        [EnumMember]
        NOT_LATCHED,
        [EnumMember]
        LATCH_NOW,
        [EnumMember]
        ALARM_REC_1,
        [EnumMember]
        ALARM_REC_2,
        [EnumMember]
        ALARM_REC_3,
        [EnumMember]
        ALARM_REC_4,
        [EnumMember]
        ALARM_REC_5,
        /// <summary>
        /// No latch switch chosen: has no device code and is never written.
        /// </summary>
        [EnumMember]
        NO_CHANGE
    }

    [DataContract]
    public enum TuningAtZeroStatusType
    {
        /// <summary>
        /// Unknown has value 0, so an unset status reads as Unknown; the member names, spellings
        /// included, are the serialized values, so renaming one changes the contract.
        /// </summary>
        [EnumMember]
        Unknown,
        [EnumMember]
        Successed,
        [EnumMember]
        Falied,
        [EnumMember]
        Executing,
        /// <summary>
        /// The device reports that tuning at zero has not been run.
        /// </summary>
        [EnumMember]
        NotExecuted
    }

    [DataContract]
    public enum PrognosisSelectTypes
    {
        /// <summary>
        /// NOT_Selected is last (value 5), so an unset field defaults to X1 rather than to no
        /// selection.
        /// </summary>
        [EnumMember]
        X1,
        [EnumMember]
        X2,
        [EnumMember]
        SIGNAL_A,
        [EnumMember]
        SIGNAL_B,
        [EnumMember]
        SIGNAL_C,
        [EnumMember]
        NOT_Selected
    }

    [DataContract]
    public enum PrognosisTypeTypes
    {
        /// <summary>
        /// Likewise NOT_Selected is 3 here and the default is Type_1.
        /// </summary>
        [EnumMember]
        Type_1,
        [EnumMember]
        Type_2,
        [EnumMember]
        Type_3,
        [EnumMember]
        NOT_Selected
    }
}
