/*
 * Static pressure units with display labels and explicit codes; None is 0.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units
{
    public enum StaticPressureUnits
    {
        [YDisplay("None")]
		None = 0,
		[YDisplay("inH2O @ 68degF")]
		InH2OAt68DegF = 1,
		[YDisplay("inHg")]
		InHg = 2,
		[YDisplay("ftH2O @ 68degF")]
		FtH2OAt68DegF = 3,
		[YDisplay("mmH2O @ 68degF")]
		MmH2OAt68DegF = 4,
		[YDisplay("mmHg")]
		MmHg = 5,
		[YDisplay("psi")]
		Psi = 6,
		[YDisplay("bar")]
		Bar = 7,
		[YDisplay("mbar")]
		MilliBar = 8,
		[YDisplay("g/cm2")]
		GramsPerSquareCentimeter = 9,
		[YDisplay("kg/cm2")]
		KilogramsPerSquareCentimeter = 10,
		[YDisplay("Pa")]
		Pascal = 11,
		[YDisplay("kPa")]
		KiloPascal = 12,
		[YDisplay("torr")]
		Torr = 13,
		[YDisplay("atm")]
		Atmosphere = 14,
		/// <summary>
		/// Codes jump from 14 to 237, so the list is not a contiguous range; water-column units
		/// appear both with and without the 68degF reference.
		/// </summary>
		[YDisplay("MPa")]
		MegaPascal = 237,
		[YDisplay("inH2O")]
		InH2O = 238,
		[YDisplay("mmH2O")]
		MmH2O = 239,
		[YDisplay("ftH2O")]
		FtH2O = 240,
		[YDisplay("hPa")]
        HectoPascal = 241
	}
}
