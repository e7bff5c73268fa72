/*
 * Handles initialize requests in the handler chain: a request of that type makes the shared
 * calculations object initialize itself and gets back an empty initialize response. Any other
 * request is passed to the successor, or answered with null when there is no successor.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ActionHandler
{
    public class InitializeHandler : RequestHandler
    {
        public InitializeHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            :base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            InitializeRequestMessage initializeRequestMessage = requestMessage as InitializeRequestMessage;

            if (initializeRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }
            this.FcwCalculations.Initialize();

            return new InitializeResponseMessage();
        }
    }
}
