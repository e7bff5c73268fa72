/*
 * Builds the manual-file handler and appends it to an existing handler chain. GetMessageHandler
 * creates a GetManualHandler, links it as the successor of the handler passed in, records it in
 * LastHandler and returns it.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ManualHandler
{
    public class ManualHandlerCreator : IFcwHandlerCreator
    {
        private RequestHandler lastHandler;
        public RequestHandler LastHandler
        {
            get
            {
                return this.lastHandler;
            }
            set
            {
                this.lastHandler = value;
            }
        }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            GetManualHandler getManualHandler = new GetManualHandler(fcwCalculations, iFcwExternalMessageHandler);

            // A null handler means the new handler is not linked behind anything and becomes the
            // start of its own chain.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getManualHandler);
            }

            LastHandler = getManualHandler;

            return getManualHandler;
        }
    }
}
