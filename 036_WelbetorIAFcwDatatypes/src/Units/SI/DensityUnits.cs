/*
 * SI subset of density units, keeping the general enum's codes.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units.SI
{
	public enum DensityUnits
	{
		[YDisplay("None")]
		None = 0,
		[YDisplay("kg/m3")]
		KilogramsPerCubicMeter = 92
	}
}
