/*
 * Builds a one-link chain section holding a SaveAndDownloadHandler and appends it behind the given
 * handler when one is passed. The new handler is both head and tail of the section, so the
 * returned handler and LastHandler are the same object.
 */
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.SaveAndDownloadHandler
{
    public class SaveAndDownloadHandlerCreator : IFcwHandlerCreator
    {
        RequestHandler lastHandler = null;

        public RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler,  IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            SaveAndDownloadHandler saveAndDownloadHandler = new SaveAndDownloadHandler(fcwCalculations, iFcwExternalMessageHandler);
            // A null requestHandler means this section starts a new chain.
            if( requestHandler != null)
                requestHandler.SetSuccessor(saveAndDownloadHandler);

            LastHandler = saveAndDownloadHandler;

            return saveAndDownloadHandler;

        }
    }
}
