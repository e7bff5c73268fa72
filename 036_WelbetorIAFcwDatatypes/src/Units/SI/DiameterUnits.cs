/*
 * SI subset of diameter units, keeping the general enum's codes.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units.SI
{
	public enum DiameterUnits
	{
		[YDisplay("None")]
		None = 0,
		[YDisplay("mm")]
		Millimeter = 49
	}
}
