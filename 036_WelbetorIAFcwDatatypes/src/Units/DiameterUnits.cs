/*
 * Diameter units with display labels and explicit codes; None is 0.
 */
namespace Welbetor.IA.Fcw.Datatypes.Units
{
	public enum DiameterUnits
	{
		[YDisplay("None")]
		None = 0,
		[YDisplay("in")]
		Inch = 47,
		[YDisplay("mm")]
		Millimeter = 49
	}
}
