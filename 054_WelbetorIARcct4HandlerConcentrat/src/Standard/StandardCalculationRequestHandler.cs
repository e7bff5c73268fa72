using Welbetor.IA.Rcct.BaseMessage;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Interfaces;
using Welbetor.IA.Rcct4.Handler.Concentration;
using Welbetor.IA.Rcct4.Message.Request;

namespace Welbetor.IA.Rcct4.Handler.Concentration.Standard
{
	/// <summary>
	/// Answers the standard calculation request only; every chaining rule comes from
	/// RcctRequestHandler and RequestHandler.
	/// </summary>
	public class StandardCalculationRequestHandler : RcctRequestHandler
	{
		public StandardCalculationRequestHandler()
		{
		}

		/// <summary>
		/// A standard calculation request is computed by the calculation logic configured for its
		/// revision and waited for; any other request goes to the successor. With no logic
		/// configured for the revision the response is null.
		/// </summary>
		public override RcctBaseResponseMessage ProcessDtmMessage(RcctBaseRequestMessage requestMessage)
		{
			Rcct4StandardCalculationRequestMessage request = requestMessage as Rcct4StandardCalculationRequestMessage;
			if (request == null)
			{
				return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
			}

			ICalculationLogic logic = ConcentrationCalculationFactory.CreateStandardCalculationLogic(request.Revision);
			if (logic == null)
			{
				return null;
			}

			return logic.EndCalculate(logic.BeginCalculate(request));
		}
	}
}
