/*
 * Two SP order choices: Normal as zero, EDF as one.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum SPOrderType
    {
        [EnumMember]
        Normal,
        [EnumMember]
        EDF
    }
}
