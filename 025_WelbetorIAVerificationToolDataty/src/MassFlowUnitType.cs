/*
 * Twenty mass-flow units: five mass units, each paired with per second, minute, hour and day in
 * that order, the same order as TimeUnitType.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum MassFlowUnitType
    {
        [EnumMember]
        t_per_s,
        [EnumMember]
        t_per_min,
        [EnumMember]
        t_per_h,
        [EnumMember]
        t_per_d,
        /// <summary>
        /// Each mass unit takes four slots, so a value is mass index times four plus time index:
        /// kg_per_h is 1*4+2=6.
        /// </summary>
        [EnumMember]
        kg_per_s,
        [EnumMember]
        kg_per_min,
        [EnumMember]
        kg_per_h,
        [EnumMember]
        kg_per_d,
        [EnumMember]
        g_per_s,
        [EnumMember]
        g_per_min,
        [EnumMember]
        g_per_h,
        [EnumMember]
        g_per_d,
        [EnumMember]
        klb_per_s,
        [EnumMember]
        klb_per_min,
        [EnumMember]
        klb_per_h,
        [EnumMember]
        klb_per_d,
        [EnumMember]
        lb_per_s,
        [EnumMember]
        lb_per_min,
        [EnumMember]
        lb_per_h,
        [EnumMember]
        lb_per_d
    }
}
