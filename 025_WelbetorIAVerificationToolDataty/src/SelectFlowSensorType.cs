/*
 * Eleven sensor selections ending with Calibrator and three generic Other slots; integers follow
 * declaration order, so Other1 is 8 and Other3 is 10.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum SelectFlowSensorType
    {
        [EnumMember]
        ADMAG_AXG,
        [EnumMember]
        ADMAG_AXW,
        [EnumMember]
        ADMAG_AXF,
        [EnumMember]
        ADMAG,
        [EnumMember]
        ADMAG_AE,
        [EnumMember]
        ADMAG_SE,
        [EnumMember]
        YEWMAG,
        [EnumMember]
        Calibrator,
        [EnumMember]
        Other1,
        [EnumMember]
        Other2,
        [EnumMember]
        Other3
    }
}
