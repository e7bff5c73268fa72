/*
 * Builds the primary element setup segment of the handler chain and attaches it to the chain built
 * so far. A request flows from the given handler to the setup info getter, then to the device code
 * getter, then to the element info setter, and each link either answers it or passes it on.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class PrimaryElementSetupHandlerCreator : IFcwHandlerCreator
    {
        private FcwMessageHandler.RequestHandler lastHandler;

        public FcwMessageHandler.RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }

        /// <summary>
        /// requestHandler is the tail of the chain built so far; when it is null, the new getter
        /// becomes a head that nothing points to.
        /// </summary>
        public FcwMessageHandler.RequestHandler GetMessageHandler(FcwMessageHandler.RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            var getPrimaryElementSetupInfo = new GetPrimaryElementSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getPrimaryElementSetupInfo);
            }
            var getPrimaryDeviceCodeHandler = new GetPrimaryDeviceCodeHandler(fcwCalculations, iFcwExternalMessageHandler);
            getPrimaryElementSetupInfo.SetSuccessor(getPrimaryDeviceCodeHandler);
            var setPrimaryElementInfo = new SetPrimaryElementInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getPrimaryDeviceCodeHandler.SetSuccessor(setPrimaryElementInfo);
            // Storing the setter as LastHandler lets the next creator append after it, while the
            // getter is returned as the head of this segment.
            LastHandler = setPrimaryElementInfo;
            return getPrimaryElementSetupInfo;
        }
    }
}
