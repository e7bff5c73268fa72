/*
 * Pulse/status output mode: Nofunction as zero, then fixed pulse, frequency or status output,
 * serialized by name.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum PulseStatusOutModeType
    {
        [EnumMember]
        Nofunction,
        [EnumMember]
        Fixedpulseoutput,
        [EnumMember]
        Frequencyoutput,
        [EnumMember]
        Statusoutput      
    }
}
