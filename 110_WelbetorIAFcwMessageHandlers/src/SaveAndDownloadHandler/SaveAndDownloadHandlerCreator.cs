/*
 * Creates the single save-and-download handler and appends it to the chain built so far.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.MessageHandlers.SaveAndDownloadHandler
{
    public class SaveAndDownloadHandlerCreator : IFcwHandlerCreator
    {
        private FcwMessageHandler.RequestHandler lastHandler;

        public FcwMessageHandler.RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }

        /// <summary>
        /// The new handler is both the returned head and the stored LastHandler, because this
        /// segment has only one link; if requestHandler is null, only the caller holds it.
        /// </summary>
        public FcwMessageHandler.RequestHandler GetMessageHandler(FcwMessageHandler.RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            var saveAndDownloadHandler = new SaveAndDownloadHandler(fcwCalculations, iFcwExternalMessageHandler);
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(saveAndDownloadHandler);
            }
            LastHandler = saveAndDownloadHandler;
            return saveAndDownloadHandler;
        }
    }
}
