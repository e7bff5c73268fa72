/*
 * Enumerates 30 primary device types numbered 1 to 30. Each member is named PrimaryDeviceCode plus
 * its own value, so PrimaryDeviceCode7 is 7, and carries a YDisplay label, a Name equal to that
 * identifier, and the Resources type. Codes 2 to 20 are orifices, nozzles and venturi tubes, each
 * tagged with the standard and edition it cites. Codes 21 to 30 cover named devices, their
 * calibrated variants, ISO 5167-5 cone meters and user-defined modes.
 */
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.Datatypes.DDEnum
{
    /// <summary>
    /// Numbering starts at 1, so default(PrimaryDeviceType), and any field of this type left unset,
    /// holds 0. Zero matches no member, so such a value reads as an unnamed number.
    /// </summary>
    public enum PrimaryDeviceType
    {
        /// <summary>
        /// Code 1 is the user-defined fixed mode for orifice, nozzle and venturi devices, ahead of
        /// the standard-based codes 2 to 20.
        /// </summary>
        [YDisplay("User Defined Mode for Orifice, Nozzle and Venturi (Fixed Mode)", Name = "PrimaryDeviceCode1", ResourceType = typeof(Resources))]
        PrimaryDeviceCode1 = 1,
        /// <summary>
        /// Orifice codes 2 to 11 combine a tap arrangement with a standard: corner taps are 2 to 4,
        /// flange taps 5 to 8, and D and D/2 taps 9 to 11. Each group lists ISO5167-1 1991,
        /// ISO5167-2 2003 and then ASME MFC-3M 1989, and the flange group adds AGA No.3 1992 as 8.
        /// </summary>
        [YDisplay("Orifice Corner Taps [ISO5167-1 1991]", Name = "PrimaryDeviceCode2", ResourceType = typeof(Resources))]
        PrimaryDeviceCode2 = 2,
        [YDisplay("Orifice Corner Taps [ISO5167-2 2003]", Name = "PrimaryDeviceCode3", ResourceType = typeof(Resources))]
        PrimaryDeviceCode3 = 3,
        [YDisplay("Orifice Corner Taps [ASME MFC-3M 1989]", Name = "PrimaryDeviceCode4", ResourceType = typeof(Resources))]
        PrimaryDeviceCode4 = 4,
        [YDisplay("Orifice Flange Taps [ISO5167-1 1991]", Name = "PrimaryDeviceCode5", ResourceType = typeof(Resources))]
        PrimaryDeviceCode5 = 5,
        [YDisplay("Orifice Flange Taps [ISO5167-2 2003]", Name = "PrimaryDeviceCode6", ResourceType = typeof(Resources))]
        PrimaryDeviceCode6 = 6,
        [YDisplay("Orifice Flange Taps [ASME MFC-3M 1989]", Name = "PrimaryDeviceCode7", ResourceType = typeof(Resources))]
        PrimaryDeviceCode7 = 7,
        [YDisplay("Orifice Flange Taps [AGA No.3 1992]", Name = "PrimaryDeviceCode8", ResourceType = typeof(Resources))]
        PrimaryDeviceCode8 = 8,
        [YDisplay("Orifice D and D/2 Taps [ISO5167-1 1991]", Name = "PrimaryDeviceCode9", ResourceType = typeof(Resources))]
        PrimaryDeviceCode9 = 9,
        [YDisplay("Orifice D and D/2 Taps [ISO5167-2 2003]", Name = "PrimaryDeviceCode10", ResourceType = typeof(Resources))]
        PrimaryDeviceCode10 = 10,
        [YDisplay("Orifice D and D/2 Taps [ASME MFC-3M 1989]", Name = "PrimaryDeviceCode11", ResourceType = typeof(Resources))]
        PrimaryDeviceCode11 = 11,
        /// <summary>
        /// Nozzle codes run from 12 to 15: 12, 13 and 15 cite ISO5167-1 1991 and ISO5167-3 2003,
        /// while 14 cites ASME MFC-3M 1989.
        /// </summary>
        [YDisplay("ISA1932 nozzle [ISO5167-1 1991/ ISO5167-3 2003]", Name = "PrimaryDeviceCode12", ResourceType = typeof(Resources))]
        PrimaryDeviceCode12 = 12,
        [YDisplay("Long radius nozzle [ISO5167-1 1991/ ISO5167-3 2003]", Name = "PrimaryDeviceCode13", ResourceType = typeof(Resources))]
        PrimaryDeviceCode13 = 13,
        [YDisplay("ASME FLOW NOZZLES [ASME MFC-3M 1989]", Name = "PrimaryDeviceCode14", ResourceType = typeof(Resources))]
        PrimaryDeviceCode14 = 14,
        [YDisplay("Venturi nozzle [ISO5167-1 1991/ ISO5167-3 2003]", Name = "PrimaryDeviceCode15", ResourceType = typeof(Resources))]
        PrimaryDeviceCode15 = 15,
        /// <summary>
        /// Venturi tube codes 16 to 20 differ by how the convergent section is made. The ISO
        /// entries are 16, 18 and 20, and the ASME entries are 17 and 19.
        /// </summary>
        [YDisplay("Classical Venturi tube 'as cast' convergent section [ISO5167-1 1991/ ISO5167-4 2003]", Name = "PrimaryDeviceCode16", ResourceType = typeof(Resources))]
        PrimaryDeviceCode16 = 16,
        [YDisplay("ASME Venturi Tubes With a rough Cast or Fabricated Convergent [ASME MFC-3M 1989]", Name = "PrimaryDeviceCode17", ResourceType = typeof(Resources))]
        PrimaryDeviceCode17 = 17,
        [YDisplay("Classical Venturi tube with a machined convergent section    [ISO5167-1 1991/ ISO5167-4 2003]", Name = "PrimaryDeviceCode18", ResourceType = typeof(Resources))]
        PrimaryDeviceCode18 = 18,
        [YDisplay("ASME Venturi Tubes With a machined convergent section [ASME MFC-3M 1989]", Name = "PrimaryDeviceCode19", ResourceType = typeof(Resources))]
        PrimaryDeviceCode19 = 19,
        [YDisplay("Classical Venturi tube with a rough-welded sheet-iron convergent section [ISO5167-1 1991/ ISO5167-4 2003]", Name = "PrimaryDeviceCode20", ResourceType = typeof(Resources))]
        PrimaryDeviceCode20 = 20,
        /// <summary>
        /// Codes 21 to 24 form two pairs, each a named device followed by its calibrated form
        /// (21/22 and 23/24). The same pairing recurs for the ISO 5167-5 cone meters at 28 and 29.
        /// </summary>
        [YDisplay("Verabar®", Name = "PrimaryDeviceCode21", ResourceType = typeof(Resources))]
        PrimaryDeviceCode21 = 21,
        [YDisplay("Calibrated Verabar®", Name = "PrimaryDeviceCode22", ResourceType = typeof(Resources))]
        PrimaryDeviceCode22 = 22,
        [YDisplay("Accelabar®", Name = "PrimaryDeviceCode23", ResourceType = typeof(Resources))]
        PrimaryDeviceCode23 = 23,
        [YDisplay("Calibrated Accelabar®", Name = "PrimaryDeviceCode24", ResourceType = typeof(Resources))]
        PrimaryDeviceCode24 = 24,
        [YDisplay("User Defined Mode for Multiport Averaging Pitot", Name = "PrimaryDeviceCode25", ResourceType = typeof(Resources))]
        PrimaryDeviceCode25 = 25,
        [YDisplay("V-Cone®", Name = "PrimaryDeviceCode26", ResourceType = typeof(Resources))]
        PrimaryDeviceCode26 = 26,
        [YDisplay("Wafer-Cone®", Name = "PrimaryDeviceCode27", ResourceType = typeof(Resources))]
        PrimaryDeviceCode27 = 27,
        [YDisplay("Cone meters [ISO 5167-5]", Name = "PrimaryDeviceCode28", ResourceType = typeof(Resources))]
        PrimaryDeviceCode28 = 28,
        [YDisplay("Calibrated Cone meters [ISO 5167-5]", Name = "PrimaryDeviceCode29", ResourceType = typeof(Resources))]
        PrimaryDeviceCode29 = 29,
        [YDisplay("User Defined Mode for Multiport Averaging Pitot", Name = "PrimaryDeviceCode30", ResourceType = typeof(Resources))]
        PrimaryDeviceCode30 = 30
    }
}
