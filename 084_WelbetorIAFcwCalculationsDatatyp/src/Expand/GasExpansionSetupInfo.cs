/*
 * Holds gas-expansion-factor setup data: an option code, two double constants, and a
 * primary-element name and type code. Every member is required when deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Fcw.Calculations.Datatypes.Expand
{
    [Serializable]
    [DataContract]
    public class GasExpansionSetupInfo
    {
        [DataMember(IsRequired = true)]
        public Int64 UI_GasExpFacOption { get; set; }
        [DataMember(IsRequired = true)]
        public double C1 { get; set; }
        [DataMember(IsRequired = true)]
        public double C2 { get; set; }
        [DataMember(IsRequired = true)]
        public string UI_PEName { get; set; }
        [DataMember(IsRequired = true)]
        public int UI_PEType { get; set; }
    }
}
