using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.Handler.Concentration;
using Welbetor.IA.Rcct4.Message.Request;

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

		/// <summary>
		/// An advanced calculation request is computed by the calculation logic configured for its
		/// revision and waited for; any other request goes to the successor. With no logic
		/// configured for the revision the response is null.
		/// </summary>
		public override RcctBaseResponseMessage ProcessDtmMessage(RcctBaseRequestMessage requestMessage)
		{
			Rcct4AdvancedCalculationRequestMessage request = requestMessage as Rcct4AdvancedCalculationRequestMessage;
			if (request == null)
			{
				return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
			}

			ICalculationLogic logic = ConcentrationCalculationFactory.CreateAdvanceCalculationLogic(request.Revision);
			if (logic == null)
			{
				return null;
			}

			return logic.EndCalculate(logic.BeginCalculate(request));
		}
	}
}
