/*
 * Twenty volume units grouped by base unit: metric volumes, cubic feet, US gallons, then oil and
 * beer barrels, each group running from its largest prefix down.
 */
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes
{
    [DataContract]
    public enum VolumeFlowUnitType
    {
        [EnumMember]
        Ml_Megaliter,
        [EnumMember]
        m3,
        [EnumMember]
        Kl_kiloliter,
        [EnumMember]
        l_liter,
        [EnumMember]
        cm3,
        [EnumMember]
        kcf,
        [EnumMember]
        cf,
        [EnumMember]
        mcf,
        [EnumMember]
        Mgal_US,
        [EnumMember]
        kgal_US,
        [EnumMember]
        gal_US,
        [EnumMember]
        mgal_US,
        /// <summary>
        /// Oil and beer barrels each take four prefixed slots, k, none, m and u, so kbbl_US_Oil is
        /// 12 and kbbl_US_Beer is 16.
        /// </summary>
        [EnumMember]
        kbbl_US_Oil,
        [EnumMember]
        bbl_US_Oil,
        [EnumMember]
        mbbl_US_Oil,
        [EnumMember]
        ubbl_US_Oil,
        [EnumMember]
        kbbl_US_Beer,
        [EnumMember]
        bbl_US_Beer,
        [EnumMember]
        mbbl_US_Beer,
        [EnumMember]
        ubbl_US_Beer
    }
}
