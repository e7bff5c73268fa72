/*
 * Thirteen fixed pulse widths from 0.05 ms to 2000 ms in rising order; names use _dot_ for the
 * decimal point.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum PulseOutputWidthType
    {
        [EnumMember]
        _0_dot_05_ms,
        [EnumMember]
        _0_dot_1_ms,
        [EnumMember]
        _0_dot_5_ms,
        [EnumMember]
        _1_ms,
        /// <summary>
        /// Values are positions, not milliseconds: _20_ms is 4 and _2000_ms is 12.
        /// </summary>
        [EnumMember]
        _20_ms,
        [EnumMember]
        _33_ms,
        [EnumMember]
        _50_ms,
        [EnumMember]
        _100_ms,
        [EnumMember]
        _200_ms,
        [EnumMember]
        _330_ms,
        [EnumMember]
        _500_ms,
        [EnumMember]
        _1000_ms,
        [EnumMember]
        _2000_ms
    }
}
