using Welbetor.IA.Rcct4.Handler.Concentration;

namespace Welbetor.IA.Rcct4.Handler.Concentration.Advanced
{
	/// <summary>
	/// Same shape as the standard handler; any difference in handling must come from code beyond
	/// this class.
	/// </summary>
	public class AdvancedCalculationRequestHandler : RcctRequestHandler
	{
		public AdvancedCalculationRequestHandler()
		{
		}
	}
}
