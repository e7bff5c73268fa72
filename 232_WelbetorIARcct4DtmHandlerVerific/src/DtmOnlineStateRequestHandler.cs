/*
 * Answers GetDtmOnlineStateRequestMessage with the online state taken from the adaptor's
 * DtmOnlineState and passes any other message to the successor.
 */
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Rcct.Dtm.Message.Common;

namespace Welbetor.IA.Rcct4.Dtm.Handler.Verification
{
    /// <summary>
    /// Class DtmOnlineStateRequestHandler - Get DTM online state.
    /// </summary>
    public class DtmOnlineStateRequestHandler : DtmRequestHandler
    {
        #region Overrides of DtmRequestHandler

        /// <summary>
        /// Process DTM request message.
        /// </summary>
        /// <param name="requestMessage">The request message.</param>
        /// <returns>The response message.</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            GetDtmOnlineStateRequestMessage getDtmOnlineStateRequestMessage = requestMessage as GetDtmOnlineStateRequestMessage;

            if (getDtmOnlineStateRequestMessage == null)
            {
                // With no successor the request type goes unhandled, so an
                // FdtOperationFailedException is thrown.
                if (this.Successor == null)
                {
                    throw new FdtOperationFailedException("Failed to process request");
                }

                return this.Successor.ProcessDtmMessage(requestMessage);
            }

            // The state is read through IDtmOnlineState2; an adaptor object that does not
            // implement that interface also makes the request fail with
            // FdtOperationFailedException.
            IDtmOnlineState2 dtmOnlineState = this.Adaptor.DtmOnlineState as IDtmOnlineState2;
            if (dtmOnlineState == null)
            {
                throw new FdtOperationFailedException("Failed to process request");
            }

            return new GetDtmOnlineStateResponseMessage(dtmOnlineState.OnlineState, false, null);
        }

        #endregion Overrides of DtmRequestHandler
    }
}
