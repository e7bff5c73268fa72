using Welbetor.IA.Rcct4.Handler.Concentration;

namespace Welbetor.IA.Rcct4.Handler.Concentration.Standard
{
	/// <summary>
	/// Adds no behaviour of its own; every handling rule comes from RcctRequestHandler and
	/// RequestHandler.
	/// </summary>
	public class StandardCalculationRequestHandler : RcctRequestHandler
	{
		public StandardCalculationRequestHandler()
		{
		}
	}
}
