/*
 * Answers InitializeRequestMessage by calling Initialize on the shared calculations object and
 * returning an empty InitializeResponseMessage. Any other request passes to the successor, or
 * yields null if there is none.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class InitializeHandler : RequestHandler
    {
        public InitializeHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            InitializeRequestMessage initializeRequestMessage = requestMessage as InitializeRequestMessage;
            if (initializeRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // The response is only created after Initialize returns, so an exception from it
            // propagates with no response.
            FcwCalculations.Initialize();
            return new InitializeResponseMessage();
        }
    }
}
