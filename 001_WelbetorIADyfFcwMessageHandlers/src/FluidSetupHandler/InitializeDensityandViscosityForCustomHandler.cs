/*
 * Forwards a request to initialize density and viscosity for a custom fluid to the calculation
 * layer, passing along the fluid setup carried in the message. Requests of any other type go to
 * the successor handler, or yield null when no successor is set. The empty acknowledgement is
 * created only after the calculation call returns, so an exception from that call propagates out
 * instead of producing a response.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler
{
    public class InitializeDensityandViscosityForCustomHandler : RequestHandler
    {
        public InitializeDensityandViscosityForCustomHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            InitializeDensityandViscosityForCustomRequestMessage initializeDensityandViscosityForCustomRequestMessage = requestMessage as InitializeDensityandViscosityForCustomRequestMessage;

            if (initializeDensityandViscosityForCustomRequestMessage == null)
            {
                return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            FcwCalculations.InitializeDensityandViscosityForCustom(initializeDensityandViscosityForCustomRequestMessage.FluidSetupInfo);

            return new InitializeDensityandViscosityForCustomResponseMessage();
        }
    }
}
