/*
 * Builds the physical-property-setup part of the request chain in the order init info, transmitter
 * parameters, then set info. All three handlers share the same calculation and external-message
 * objects. The head of this part is linked behind the given handler and returned, and the tail is
 * recorded in LastHandler.
 */
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;
using FcwCalculations = Welbetor.IA.Fcw.Calculations.Interfaces.IFcwCalculations;

namespace Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler
{
    public class PhysicalPropertySetupHandlerCreator : IFcwHandlerCreator
    {
        private RequestHandler lastHandler;
        public RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }
        public PhysicalPropertySetupHandlerCreator()
        {
        }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler, FcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            var getFluidPhysicalPropertyInitInfoHandler = new GetFluidPhysicalPropertyInitInfoHandler(
                    fcwCalculations, iFcwExternalMessageHandler);
            // When requestHandler is null, nothing is linked in front and the returned head starts
            // its own chain.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getFluidPhysicalPropertyInitInfoHandler);
            }

            var getXmtrParamHandler = new GetXmtrParamHandler(fcwCalculations, iFcwExternalMessageHandler);
            getFluidPhysicalPropertyInitInfoHandler.SetSuccessor(getXmtrParamHandler);

            var setPhysicalPropertySetupInfoHandler = new SetPhysicalPropertySetupInfoHandler(
                    fcwCalculations, iFcwExternalMessageHandler);
            getXmtrParamHandler.SetSuccessor(setPhysicalPropertySetupInfoHandler);

            // LastHandler is overwritten on each call, so it refers only to the tail of the most
            // recently built part.
            LastHandler = setPhysicalPropertySetupInfoHandler;

            return getFluidPhysicalPropertyInitInfoHandler;
        }
    }
}
