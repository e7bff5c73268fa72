/*
 * Builds a three-link segment in the order get setup info, get primary device code, set primary
 * element info. The first handler is linked after the given handler, if any, and returned as the
 * head. LastHandler records the set handler so the next creator appends after it.
 */
using Welbetor.IA.Fcw;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class PrimaryElementSetupHandlerCreator : IFcwHandlerCreator
    {
        public RequestHandler LastHandler { get; set; }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            GetPrimaryElementSetupInfoHandler getPrimaryElementSetupInfoHandler = new GetPrimaryElementSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);

            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getPrimaryElementSetupInfoHandler);
            }

            GetPrimaryDeviceCodeHandler getPrimaryDeviceCodeHandler = new GetPrimaryDeviceCodeHandler(fcwCalculations, iFcwExternalMessageHandler);
            // Each handler in this segment checks for a different request type, so this order only
            // decides which handler inspects a message first.
            getPrimaryElementSetupInfoHandler.SetSuccessor(getPrimaryDeviceCodeHandler);

            SetPrimaryElementInfoHandler setPrimaryElementInfoHandler = new SetPrimaryElementInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getPrimaryDeviceCodeHandler.SetSuccessor(setPrimaryElementInfoHandler);

            // Only the tail is exposed; the middle handler is reachable only through the chain.
            this.LastHandler = setPrimaryElementInfoHandler;

            return getPrimaryElementSetupInfoHandler;
        }
    }
}
