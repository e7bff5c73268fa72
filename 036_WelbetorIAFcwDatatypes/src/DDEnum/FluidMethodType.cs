/*
 * Enumerates 132 fluid calculation choices, numbered 0 to 131 without gaps. Each member is
 * labelled only by a YDisplay string, with no Name or ResourceType. Values 0 to 4 are gas methods
 * from AGA8 and ISO12213, 5 and 6 are steam options, and from 7 onward each member names one fluid
 * by its label. Every number is written out explicitly, so reordering lines does not renumber
 * members. Code that converts these members to or from integers relies on each existing number
 * staying as it is.
 */
using Welbetor.IA.Fcw.Resource.Properties;

namespace Welbetor.IA.Fcw.Datatypes.DDEnum
{
    /// <summary>
    /// A label that starts with a digit or holds commas, hyphens or spaces cannot be a C#
    /// identifier as written. Such identifiers therefore move the locants to the end and drop the
    /// separators: "1,1,2,2-TETRAFLUOROETHANE" becomes TETRAFLUOROETHANE1122, and "ACETIC ACID"
    /// becomes ACETICACID.
    /// </summary>
    public enum FluidMethodType
    {
        /// <summary>
        /// There are three AGA8 options: the detail method at 0 and two gross methods at 1 and 2,
        /// which differ here only by the trailing number in label and name.
        /// </summary>
        [YDisplay("AGA8 Detail Characterization Method")]
        AGA8DetailCharacterizationMethod = 0,
        [YDisplay("AGA8 Gross Characterization Method 1")]
        AGA8GrossCharacterization1 = 1,
        [YDisplay("AGA8 Gross Characterization Method 2")]
        AGA8GrossCharacterization2 = 2,
        /// <summary>
        /// The two ISO12213 options differ by their labelled input: 3 is for a molar-composition
        /// analysis and 4 is for physical properties.
        /// </summary>
        [YDisplay("ISO12213 molar-composition analysis")]
        ISO12213MolarCompositionAnalysis = 3,
        [YDisplay("ISO12213 physical properties")]
        ISO12213PhysicalProperties = 4,
        /// <summary>
        /// Two steam options follow: 5 is labelled for saturated steam alone, and 6 for superheated
        /// and saturated steam.
        /// </summary>
        [YDisplay("Saturated Steam")]
        SaturatedSteam = 5,
        [YDisplay("Superheated and Saturated Steam")]
        SuperheatedAndSaturatedSteam = 6,
        /// <summary>
        /// From here to 131 each member names one fluid, and its value is its position counted from
        /// 7. So TETRAFLUOROETHANE1122 is 7, and nPENTANE, the last, is 131.
        /// </summary>
        [YDisplay("1,1,2,2-TETRAFLUOROETHANE")]
        TETRAFLUOROETHANE1122 = 7,
        [YDisplay("1,1,2-TRICHLOROETHANE")]
        TRICHLOROETHANE112 = 8,
        [YDisplay("1,2,4-TRICHLOROBENZENE")]
        TRICHLOROBENZENE124 = 9,
        /// <summary>
        /// BUTADIENE12 (10) and BUTADIENE13 (12) differ only in their locant suffix, as do
        /// TRICHLOROBENZENE124 (9) and TRICHLOROBENZENE135 (11). The labels keep those locants in
        /// front.
        /// </summary>
        [YDisplay("1,2-BUTADIENE")]
        BUTADIENE12 = 10,
        [YDisplay("1,3,5-TRICHLOROBENZENE")]
        TRICHLOROBENZENE135 = 11,
        [YDisplay("1,3-BUTADIENE")]
        BUTADIENE13 = 12,
        [YDisplay("1,4-DIOXANE")]
        DIOXANE14 = 13,
        [YDisplay("1,4-HEXADIENE")]
        HEXADIENE14 = 14,
        [YDisplay("1-BUTENE")]
        BUTENE1 = 15,
        [YDisplay("1-DECANAL")]
        DECANAL1 = 16,
        [YDisplay("1-DECANOL")]
        DECANOL1 = 17,
        [YDisplay("1-DECENE")]
        DECENE1 = 18,
        [YDisplay("1-DODECANOL")]
        DODECANOL1 = 19,
        [YDisplay("1-DODECENE")]
        DODECENE1 = 20,
        [YDisplay("1-HEPTANOL")]
        HEPTANOL1 = 21,
        [YDisplay("1-HEPTENE")]
        HEPTENE1 = 22,
        [YDisplay("1-HEXADECANOL")]
        HEXADECANOL1 = 23,
        [YDisplay("1-HEXENE")]
        HEXENE1 = 24,
        [YDisplay("1-NONANAL")]
        NONANAL1 = 25,
        [YDisplay("1-NONANOL")]
        NONANOL1 = 26,
        [YDisplay("1-OCTANOL")]
        OCTANOL1 = 27,
        [YDisplay("1-OCTENE")]
        OCTENE1 = 28,
        [YDisplay("1-PENTADECANOL")]
        PENTADECANOL1 = 29,
        [YDisplay("1-PENTANOL")]
        PENTANOL1 = 30,
        [YDisplay("1-PENTENE")]
        PENTENE1 = 31,
        [YDisplay("1-UNDECANOL")]
        UNDECANOL1 = 32,
        [YDisplay("2,2-DIMETHYLBUTANE")]
        DIMETHYLBUTANE22 = 33,
        /// <summary>
        /// The locants of "2-METHYL-1-PENTENE" are dropped entirely, so the identifier
        /// METHYLPENTENE does not show the positions; only the label does.
        /// </summary>
        [YDisplay("2-METHYL-1-PENTENE")]
        METHYLPENTENE = 34,
        [YDisplay("ACETIC ACID")]
        ACETICACID = 35,
        [YDisplay("ACETONE")]
        ACETONE = 36,
        [YDisplay("ACETONITRILE")]
        ACETONITRILE = 37,
        [YDisplay("ACETYLENE")]
        ACETYLENE = 38,
        [YDisplay("ACRYLONITRILE")]
        ACRYLONITRILE = 39,
        [YDisplay("AIR")]
        AIR = 40,
        [YDisplay("ALLYL ALCOHOL")]
        ALLYLALCOHOL = 41,
        [YDisplay("AMMONIA")]
        AMMONIA = 42,
        [YDisplay("ARGON")]
        ARGON = 43,
        [YDisplay("BENZALDEHYDE")]
        BENZALDEHYDE = 44,
        [YDisplay("BENZENE")]
        BENZENE = 45,
        [YDisplay("BENZOIC ACID")]
        BENZOICACID = 46,
        [YDisplay("BENZ ALCOHOL")]
        BENZALCOHOL = 47,
        [YDisplay("BIPHENYL")]
        BIPHENYL = 48,
        [YDisplay("BROMINE")]
        BROMINE = 49,
        [YDisplay("CARBON DIOXIDE")]
        CARBONDIOXIDE = 50,
        [YDisplay("CARBON MONOXIDE")]
        CARBONMONOXIDE = 51,
        [YDisplay("CARBON TETRACHLORIDE")]
        CARBONTETRACHLORIDE = 52,
        [YDisplay("CHLORINE")]
        CHLORINE = 53,
        [YDisplay("CHLORODIFLUOROMETHANE")]
        CHLORODIFLUOROMETHANE = 54,
        [YDisplay("CHLOROPRENE")]
        CHLOROPRENE = 55,
        [YDisplay("CHLOROTRIFLUOROETHYLENE")]
        CHLOROTRIFLUOROETHYLENE = 56,
        [YDisplay("CYCLOHEPTANE")]
        CYCLOHEPTANE = 57,
        [YDisplay("CYCLOHEXANE")]
        CYCLOHEXANE = 58,
        [YDisplay("CYCLOPENTANE")]
        CYCLOPENTANE = 59,
        [YDisplay("CYCLOPENTENE")]
        CYCLOPENTENE = 60,
        [YDisplay("CYCLOPROPANE")]
        CYCLOPROPANE = 61,
        [YDisplay("DICHLORODIFLUOROMETHANE")]
        DICHLORODIFLUOROMETHANE = 62,
        [YDisplay("DIVINYL ETHER")]
        DIVINYLETHER = 63,
        [YDisplay("ETHANE")]
        ETHANE = 64,
        [YDisplay("ETHANOL")]
        ETHANOL = 65,
        [YDisplay("ETHYLAMINE")]
        ETHYLAMINE = 66,
        [YDisplay("ETHYLBENZENE")]
        ETHYLBENZENE = 67,
        [YDisplay("ETHYLENE")]
        ETHYLENE = 68,
        [YDisplay("ETHYLENE GLYCOL")]
        ETHYLENEGLYCOL = 69,
        [YDisplay("ETHYLENE OXIDE")]
        ETHYLENEOXIDE = 70,
        [YDisplay("FLUORENE")]
        FLUORENE = 71,
        [YDisplay("FURAN")]
        FURAN = 72,
        /// <summary>
        /// A hyphen cannot appear in an identifier, so "HELIUM-4" becomes HELIUM4, with the number
        /// joined directly.
        /// </summary>
        [YDisplay("HELIUM-4")]
        HELIUM4 = 73,
        [YDisplay("HYDRAZINE")]
        HYDRAZINE = 74,
        [YDisplay("HYDROGEN")]
        HYDROGEN = 75,
        [YDisplay("HYDROGEN CHLORIDE")]
        HYDROGENCHLORIDE = 76,
        [YDisplay("HYDROGEN CYANIDE")]
        HYDROGENCYANIDE = 77,
        [YDisplay("HYDROGEN PEROXIDE")]
        HYDROGENPEROXIDE = 78,
        [YDisplay("HYDROGEN SULFIDE")]
        HYDROGENSULFIDE = 79,
        [YDisplay("ISOBUTANE")]
        ISOBUTANE = 80,
        [YDisplay("ISOBUTENE")]
        ISOBUTENE = 81,
        [YDisplay("ISOBUTYLBENZENE")]
        ISOBUTYLBENZENE = 82,
        [YDisplay("ISOPENTANE")]
        ISOPENTANE = 83,
        [YDisplay("ISOPRENE")]
        ISOPRENE = 84,
        [YDisplay("ISOPROPANOL")]
        ISOPROPANOL = 85,
        /// <summary>
        /// Lowercase prefixes in the label are kept in the identifier, so "m-CHLORONITROBENZENE"
        /// becomes mCHLORONITROBENZENE.
        /// </summary>
        [YDisplay("m-CHLORONITROBENZENE")]
        mCHLORONITROBENZENE = 86,
        [YDisplay("m-DICHLOROBENZENE")]
        mDICHLOROBENZENE = 87,
        [YDisplay("METHANE")]
        METHANE = 88,
        [YDisplay("METHANOL")]
        METHANOL = 89,
        [YDisplay("METHYLACRYLATE")]
        METHYLACRYLATE = 90,
        [YDisplay("METHYL ETHYL KETONE")]
        METHYLETHYLKETONE = 91,
        [YDisplay("METHYLVINYLETHER")]
        METHYLVINYLETHER = 92,
        [YDisplay("MONOCHLOROBENZENE")]
        MONOCHLOROBENZENE = 93,
        [YDisplay("NEON")]
        NEON = 94,
        [YDisplay("NEOPENTANE")]
        NEOPENTANE = 95,
        [YDisplay("NITRIC ACID")]
        NITRICACID = 96,
        [YDisplay("NITRIC OXIDE")]
        NITRICOXIDE = 97,
        [YDisplay("NITROBENZENE")]
        NITROBENZENE = 98,
        [YDisplay("NITROETHANE")]
        NITROETHANE = 99,
        [YDisplay("NITROGEN")]
        NITROGEN = 100,
        [YDisplay("NITROMETHANE")]
        NITROMETHANE = 101,
        [YDisplay("NITROUS OXIDE")]
        NITROUSOXIDE = 102,
        [YDisplay("OXYGEN")]
        OXYGEN = 103,
        [YDisplay("PENTAFLUOROETHANE")]
        PENTAFLUOROETHANE = 104,
        [YDisplay("PHENOL")]
        PHENOL = 105,
        [YDisplay("PHOSPHORIC ACID")]
        PHOSPHORICACID = 106,
        [YDisplay("PROPADIENE")]
        PROPADIENE = 107,
        [YDisplay("PROPANE")]
        PROPANE = 108,
        [YDisplay("PROPYLENE")]
        PROPYLENE = 109,
        [YDisplay("PYRENE")]
        PYRENE = 110,
        [YDisplay("STYRENE")]
        STYRENE = 111,
        [YDisplay("SULFUR DIOXIDE")]
        SULFURDIOXIDE = 112,
        [YDisplay("TOLUENE")]
        TOLUENE = 113,
        [YDisplay("TRICHLOROETHYLENE")]
        TRICHLOROETHYLENE = 114,
        [YDisplay("TRICHLOROFLUOROMETHANE")]
        TRICHLOROFLUOROMETHANE = 115,
        [YDisplay("VINYL ACETATE")]
        VINYLACETATE = 116,
        [YDisplay("VINYL CHLORIDE")]
        VINYLCHLORIDE = 117,
        [YDisplay("VINYL CYCLOHEXENE")]
        VINYLCYCLOHEXENE = 118,
        /// <summary>
        /// WATER (119) is a value distinct from the steam options 5 and 6.
        /// </summary>
        [YDisplay("WATER")]
        WATER = 119,
        /// <summary>
        /// The twelve members whose labels start with "n-" sit together at 120 to 131, after WATER.
        /// Like mCHLORONITROBENZENE, they keep the lowercase prefix in their identifiers.
        /// </summary>
        [YDisplay("n-BUTANE")]
        nBUTANE = 120,
        [YDisplay("n-BUTANOL")]
        nBUTANOL = 121,
        [YDisplay("n-BUTYRALDEHYDE")]
        nBUTYRALDEHYDE = 122,
        [YDisplay("n-BUTYRONITRILE")]
        nBUTYRONITRILE = 123,
        [YDisplay("n-DECANE")]
        nDECANE = 124,
        [YDisplay("n-DODECANE")]
        nDODECANE = 125,
        [YDisplay("n-HEPTADECANE")]
        nHEPTADECANE = 126,
        [YDisplay("n-HEPTANE")]
        nHEPTANE = 127,
        [YDisplay("n-HEXANE")]
        nHEXANE = 128,
        [YDisplay("n-NONANE")]
        nNONANE = 129,
        [YDisplay("n-OCTANE")]
        nOCTANE = 130,
        /// <summary>
        /// nPENTANE holds the highest value, 131, so a new member needs an unused number such as
        /// 132 to leave every existing value unchanged.
        /// </summary>
        [YDisplay("n-PENTANE")]
        nPENTANE = 131
    }
}
