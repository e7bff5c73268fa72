/*
 * Assigns each unit an explicit integer code from 0, blank, to 18. Explicit values keep every code
 * stable even if members are reordered or new ones are added.
 */
namespace Welbetor.RCCT.Common
{
    public enum EnumUnit
    {
        kUnitBlank = 0,
        kUnitDegC = 1,
        kUnitDegF = 2,
        kUnitDegK = 3,
        kUnitGMl = 4,
        kUnitGCucm = 5,
        kUnitKgL = 6,
        kUnitKgCum = 7,
        kUnitLbGal = 8,
        kUnitLbCuf = 9,
        kUnitGL = 10,
        kUnitConcBrix = 11,
        kUnitConcPercSolWt = 12,
        kUnitConcPercSolVol = 13,
        kUnitConcWtPerc = 14,
        kUnitConcVolPerc = 15,
        kUnitConcBaumeHv = 16,
        kUnitConcBaumeLt = 17,
        kUnitConcAPI = 18
    }
}
