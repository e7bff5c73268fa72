/*
 * Shared enumerations for curve fitting and units: the fitting algorithm, the calculation type,
 * the coefficient level and two unit lists. The same unit name carries different integers in the
 * two unit enums. For example, kUnitDegC is 1 in EnumUnit but 32 in EnumUnitDDMap, so casting one
 * enum to the other by value picks the wrong unit.
 */
namespace Welbetor.IA.Rcct.Common
{
    public enum Algorithm
    {
        /// <summary>
        /// Weighted Sum of Squares.
        /// </summary>
        WSF,

        /// <summary>
        /// Levenberg-Marquardt.
        /// </summary>
        LM
    }

    public enum CalculationType
    {
        Standard,

        Advanced
    }

    public enum CoefficientLevel
    {
        Linear,
        Squared
    }

    /// <summary>
    /// Each member's integer is its position, counting from kUnitBlank at 0, so inserting a member
    /// shifts every later value.
    /// </summary>
    public enum EnumUnit
    {
        kUnitBlank,
        kUnitDegC,
        kUnitDegF,
        kUnitDegR,
        kUnitDegK,
        kUnitGMl,
        kUnitGCucm,
        kUnitKgL,
        kUnitKgCum,
        kUnitLbGal,
        kUnitLbCuf,
        kUnitGL,
        kUnitConcBrix,
        kUnitConcPercSolWt,
        kUnitConcPercSolVol,
        kUnitConcWtPerc,
        kUnitConcVolPerc,
        kUnitConcBaumeHv,
        kUnitConcBaumeLt,
        kUnitConcAPI,
        kUnitinH2O68degF,
        kUnitinHg,
        kUnitftH2O68degF,
        kUnitmmH2O68degF,
        kUnitmmHg,
        kUnitpsi,
        kUnitbar,
        kUnitmbar,
        kUnitgcm2,
        kUnitkgcm2,
        kUnitPa,
        kUnitkPa,
        kUnittorr,
        kUnitatm,
        kUnitMPa
    }

    /// <summary>
    /// Members without an explicit value count up from the one before: kUnitBlank is 0 through
    /// kUnitatm at 14, then kUnitMPa jumps to 237. A new member added after kUnitatm without a
    /// value would take 15. Duplicate enum values compile without warning, so new codes must stay
    /// distinct from the explicit ones listed below.
    /// </summary>
    public enum EnumUnitDDMap
    {
        kUnitBlank,
        kUnitinH2O68degF,
        kUnitinHg,
        kUnitftH2O68degF,
        kUnitmmH2O68degF,
        kUnitmmHg,
        kUnitpsi,
        kUnitbar,
        kUnitmbar,
        kUnitgcm2,
        kUnitkgcm2,
        kUnitPa,
        kUnitkPa,
        kUnittorr,
        kUnitatm,
        kUnitMPa = 237,
        /// <summary>
        /// The ROTAMASS 3 (0x0042) density code that stands for g/cm3 there; the value is the
        /// code in the member's name, in the manufacturer-specific range 240 to 249.
        /// </summary>
        V10243 = 243,
        kUnitDegC = 32,
        kUnitDegF = 33,
        kUnitDegR = 34,
        kUnitDegK = 35,
        kUnitGMl = 95,
        kUnitGCucm = 91,
        kUnitKgL = 96,
        kUnitKgCum = 92,
        kUnitLbGal = 93,
        kUnitLbCuf = 94,
        kUnitGL = 97,
        kUnitConcBrix = 101,
        kUnitConcPercSolWt = 105,
        kUnitConcPercSolVol = 106,
        kUnitConcWtPerc = 57,
        kUnitConcVolPerc = 149,
        kUnitConcBaumeHv = 150,
        kUnitConcBaumeLt = 151,
        kUnitConcAPI = 152
    }
}
