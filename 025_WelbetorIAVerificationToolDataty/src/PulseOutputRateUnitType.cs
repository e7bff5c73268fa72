/*
 * Twelve pulse rate units in two groups of six: unit-per-pulse forms first, then pulse-per-unit
 * forms, each running through the prefixes n, u, m, none, k, M.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum PulseOutputRateUnitType
    {
        [EnumMember]
        n_unit_P,
        [EnumMember]
        u_unit__P,
        [EnumMember]
        m_unit__P,
        [EnumMember]
        Unit__P,
        [EnumMember]
        k_unit__P,
        [EnumMember]
        M_unit__P,
        /// <summary>
        /// The second group starts at value 6, so n_P__unit is 6 and M_P__unit is 11.
        /// </summary>
        [EnumMember]
        n_P__unit,
        [EnumMember]
        u_P__unit,
        [EnumMember]
        m_P__unit,
        [EnumMember]
        P__unit,
        [EnumMember]
        k_P__unit,
        [EnumMember]
        M_P__unit
    }
}
