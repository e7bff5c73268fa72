/*
 * Builds the three-link section of the handler chain that serves primary element requests: the
 * setup info getter, then the primary device code handler, then the primary element info setter.
 * The section is hooked onto an existing chain when one is passed in. Its head is returned, and
 * its tail is stored in LastHandler so the next creator can append after it.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class PrimaryElementSetupHandlerCreator : IFcwHandlerCreator
    {
        RequestHandler lastHandler = null;

        public RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }


        public RequestHandler GetMessageHandler(RequestHandler requestHandler,  IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            GetPrimaryElementSetupInfoHandler getPrimaryElementSetupInfoHandler = new GetPrimaryElementSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            // A null requestHandler means this section starts a new chain, so nothing is linked in
            // front of it.
            if (requestHandler != null)
                requestHandler.SetSuccessor(getPrimaryElementSetupInfoHandler);

            GetPrimaryDeviceCodeHandler getPrimaryDeviceCodeHandler = new GetPrimaryDeviceCodeHandler(fcwCalculations, iFcwExternalMessageHandler);
            getPrimaryElementSetupInfoHandler.SetSuccessor(getPrimaryDeviceCodeHandler);

            SetPrimaryElementInfoHandler setPrimaryElementInfoHandler = new SetPrimaryElementInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getPrimaryDeviceCodeHandler.SetSuccessor(setPrimaryElementInfoHandler);
            // The setter, not the head, is recorded here, because the next section must be
            // attached after the last of the three links.
            LastHandler = setPrimaryElementInfoHandler;

            return getPrimaryElementSetupInfoHandler;

        }
        
    }
}
