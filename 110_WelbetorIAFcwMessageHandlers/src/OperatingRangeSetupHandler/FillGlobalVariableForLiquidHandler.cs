using Welbetor.IA.Fcw.Calculations.Interfaces;

using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers;

using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    /// <summary>
    /// This handler class is used to process FillGlobalVariableForLiquidRequestMessage message.
    /// </summary>
    public class FillGlobalVariableForLiquidHandler : RequestHandler
    {
        /// <summary>
        /// This constructor create FillGlobalVariableForLiquidHandler instance.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation engine object.</param>
        /// <param name="iFcwExternalMessageHandler"> External message handler.</param>
        public FillGlobalVariableForLiquidHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {}

        /// <summary>
        /// Entry point for message handler.
        /// </summary>
        /// <param name="requestMessage">Request message from DTM Layer.</param>
        /// <returns>Output message to DTM Layer.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // The "as" cast yields null for other request types and for a null request, so both
            // are forwarded along the chain.
            FillGlobalVariableForLiquidRequestMessage message = requestMessage as FillGlobalVariableForLiquidRequestMessage;

            // Check request message type
            if (message == null)
            {
                // Pass to successor if exist
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                // Null means the chain ended without a match.
                return null;
            }

            // The engine updates its state from this info; the empty response only confirms the
            // call returned.
            FcwCalculations.FillGlobalVariableForLiquid(message.OperatingRangeInfo);
            // Return response message
            return new FillGlobalVariableForLiquidResponseMessage();
        }
    }
}
