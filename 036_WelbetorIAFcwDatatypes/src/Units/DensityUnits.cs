/*
 * Density units with display labels and explicit codes; None is 0.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units
{
	public enum DensityUnits
	{
		[YDisplay("None")]
		None = 0,
		[YDisplay("kg/m3")]
		KilogramsPerCubicMeter = 92,
		[YDisplay("lb/ft3")]
		PoundsPerCubicFeet = 94
	}
}
