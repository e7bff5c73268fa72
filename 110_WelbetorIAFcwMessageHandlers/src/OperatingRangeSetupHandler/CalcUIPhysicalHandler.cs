using Welbetor.IA.Fcw.Calculations.Interfaces;

using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers;

using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    /// <summary>
    /// This handler class is used to process CalcUIPhysicalRequestMessage message.
    /// </summary>
    public class CalcUIPhysicalHandler : RequestHandler
    {
        /// <summary>
        /// This constructor create CalcUIPhysicalHandler instance.
        /// </summary>
        /// <param name="fcwCalculations">FCW calculation engine object.</param>
        /// <param name="iFcwExternalMessageHandler"> External message handler.</param>
        public CalcUIPhysicalHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            CalcUIPhysicalRequestMessage message = requestMessage as CalcUIPhysicalRequestMessage;

            // Check request message type
            if (message == null)
            {
                // Pass to successor if exist
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                // Null means no handler in the chain matched the request.
                return null;
            }

            // Starts at 0, and the engine may overwrite it through ref; the final value is sent
            // back with the result.
            int indexMessage = 0;
            Calculations.Datatypes.OperatingRangeInformation info = FcwCalculations.CalcUiPhysical(message.OperatingRangeInfo, ref indexMessage);
            return new CalcUIPhysicalResponseMessage(info, indexMessage);
        }
    }
}
