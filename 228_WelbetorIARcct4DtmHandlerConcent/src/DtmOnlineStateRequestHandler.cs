/*
 * Answers a request for the DTM's online state by reading it from the adaptor's online-state
 * object and wrapping it in a response. Other message types go to the successor handler, and a
 * missing successor raises FdtOperationFailedException.
 */
namespace Welbetor.IA.Rcct4.Dtm.Handler.Concentration
{
    using Fdt;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Rcct.Common.DataTypes;
    using Welbetor.IA.Rcct.Dtm.Message.Common;

    /// <summary>
    /// Handler to handle DTM online state request
    /// </summary>
    public class DtmOnlineStateRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process DTM message to get the DTM online state
        /// </summary>
        /// <param name="requestMessage">requested message</param>
        /// <returns>return a response message</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            GetDtmOnlineStateRequestMessage localRequestMessage = requestMessage as GetDtmOnlineStateRequestMessage;
            if (localRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }
                else
                {
                    throw new FdtOperationFailedException("Failed to process request");
                }
            }

            // The adaptor's state object must implement IDtmOnlineState2. If it does not, or if it
            // is null, the request fails with the same exception as an unhandled message type.
            IDtmOnlineState2 onlineState = this.Adaptor.DtmOnlineState as IDtmOnlineState2;
            if (onlineState == null)
            {
                throw new FdtOperationFailedException("Failed to process request");
            }

            // This path reports no error, so the error flag is false and the error info is null.
            return new GetDtmOnlineStateResponseMessage(onlineState.OnlineState, false, null);
        }
    }
}
