/*
 * Nominal size unit: mm as zero, inch as one.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum NominalSizeUnitType
    {
        [EnumMember]
        mm,
        [EnumMember]
        inch
    }
}
