/*
 * Builds the physical-property segment of the request-handler chain. It links init-info,
 * transmitter-parameter and set-info handlers in that order behind an optional existing handler.
 * It returns the first of them and records the last in LastHandler, so a later segment can be
 * attached behind this one.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.PhysicalPropertySetupHandler
{
    public class PhysicalPropertySetupHandlerCreator : IFcwHandlerCreator
    {
        /// <summary>
        /// Overwritten by every GetMessageHandler call, so it refers only to the most recently
        /// built segment.
        /// </summary>
        private RequestHandler lastHandler;

        public RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }
        
        public PhysicalPropertySetupHandlerCreator()
        {

        }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations,Interfaces.IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            GetFluidPhysicalPropertyInitInfoHandler getFluidPhysicalPropertyInitInfoHandler = new GetFluidPhysicalPropertyInitInfoHandler(fcwCalculations, iFcwExternalMessageHandler);

            // When no earlier handler is given, this segment begins the chain and nothing links to
            // it.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getFluidPhysicalPropertyInitInfoHandler);
            }

            GetXmtrParamHandler getXmtrParamHandler = new GetXmtrParamHandler(fcwCalculations, iFcwExternalMessageHandler);
            getFluidPhysicalPropertyInitInfoHandler.SetSuccessor(getXmtrParamHandler);

            SetPhysicalPropertySetupInfoHandler setPhysicalPropertySetupInfoHandler = new SetPhysicalPropertySetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getXmtrParamHandler.SetSuccessor(setPhysicalPropertySetupInfoHandler);

            // Set-info is the tail, so requests it does not recognise fall to whatever successor
            // is later attached here.
            LastHandler = setPhysicalPropertySetupInfoHandler;

            return getFluidPhysicalPropertyInitInfoHandler;
        }
    }
}
