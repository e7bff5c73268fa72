using Welbetor.IA.Fcw.Calculations.Interfaces;

using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers;

using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    /// <summary>
    /// This handler class is used to process GasTempRangeCheckRequestMessage message.
    /// </summary>
    public class GasTempRangeCheckHandler : RequestHandler
    {
        /// <summary>
        /// This constructor create GasTempRangeCheckHandler instance.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation engine object.</param>
        /// <param name="iFcwExternalMessageHandler"> External message handler.</param>
        public GasTempRangeCheckHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            GasTempRangeCheckRequestMessage message = requestMessage as GasTempRangeCheckRequestMessage;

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

            // Get temperature limits from calculation engine
            double criticalTemperature = 0;
            // Both limits start at 0, so if the engine leaves them unset the response carries 0
            // for that value.
            double pseudoCriticalTemperature = 0;
            // The results come back through ref parameters, not a return value, in the order
            // critical then pseudo-critical.
            FcwCalculations.GasTempRangeCheck(message.FluidName, ref criticalTemperature, ref pseudoCriticalTemperature);

            // Return response message
            return new GasTempRangeCheckResponseMessage(criticalTemperature, pseudoCriticalTemperature);
        }
    }
}
