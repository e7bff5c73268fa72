/*
 * Builds the action part of the request-handler chain by linking five handlers in this order:
 * initialize, load parameters, open binary file, save report and write binary file. All five share
 * the same calculations and external message handler. The head is attached to any handler passed
 * in, and LastHandler records the tail so that a following creator can continue from it.
 * LastHandler stays null until GetMessageHandler has run.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ActionHandler
{
    public class ActionHandlerCreator : IFcwHandlerCreator
    {
        private RequestHandler lastHandler;

        public RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }

        public ActionHandlerCreator()
        {
            
        }

        public RequestHandler GetMessageHandler(RequestHandler requestHandler
            , IFcwCalculations fcwCalculations
            , IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            // Initialize Handler
            InitializeHandler initializeHandler = new InitializeHandler(fcwCalculations, iFcwExternalMessageHandler);

            // A null predecessor means this section starts the chain, as when FcwHandlerManager
            // passes null here.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(initializeHandler);
            }

            //Load Parameter Handler
            LoadParametersHandler loadParametersHandler = new LoadParametersHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeHandler.SetSuccessor(loadParametersHandler);

            //Open Binary File Handler
            OpenBinaryFileHandler openBinaryFileHandler = new OpenBinaryFileHandler(fcwCalculations, iFcwExternalMessageHandler);
            loadParametersHandler.SetSuccessor(openBinaryFileHandler);

            //Save Report Handler
            SaveReportHandler saveReportHandler = new SaveReportHandler(fcwCalculations, iFcwExternalMessageHandler);
            openBinaryFileHandler.SetSuccessor(saveReportHandler);

            //Write Binary File Handler
            WriteBinaryFileHandler writeBinaryFileHandler = new WriteBinaryFileHandler(fcwCalculations, iFcwExternalMessageHandler);
            saveReportHandler.SetSuccessor(writeBinaryFileHandler);

            // Only the tail is kept, and calling this method again replaces it with the tail of a
            // newly built chain.
            this.LastHandler = writeBinaryFileHandler;

            return initializeHandler;
        }
    }
}
