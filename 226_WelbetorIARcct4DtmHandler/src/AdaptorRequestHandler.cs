/*
 * Handles one link of a chain of handlers. A ConcentrationDtmRequestMessage is unwrapped, its
 * inner Rcct request is passed to RequestHandler, and the reply is wrapped in a
 * ConcentrationDtmResponseMessage. Any other request, null included, is handed to Successor when
 * one is set.
 */
using System.Linq;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Rcct4.Dtm.Handler
{
    public class AdaptorRequestHandler : DtmRequestHandler
    {
		/// <summary>
		/// RequestHandler property
		/// </summary>
		public RequestHandler RequestHandler { get; set; }

		/// <summary>
		/// Process data in message from DTM with RequestHandler and pack the result into ConcentrationDtmResponseMessage then return it.
		/// </summary>
		public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // Stays null, and is returned, when the inner Rcct request is null, or when the
            // request does not match and there is no successor.
            ConcentrationDtmResponseMessage ret = null;
            if (requestMessage != null && requestMessage is ConcentrationDtmRequestMessage)
            {
                var rcctRequest = (requestMessage as ConcentrationDtmRequestMessage).RcctBaseRequestMessage;
                if (rcctRequest != null)
                {
                    // RequestHandler must be assigned before a matching request arrives.
                    var rcctResponseMessage = RequestHandler.ProcessDtmMessage(rcctRequest);
                    ret = new ConcentrationDtmResponseMessage(rcctResponseMessage, false, null);
                }
            }
            else
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            return ret;
        }
	}
}
