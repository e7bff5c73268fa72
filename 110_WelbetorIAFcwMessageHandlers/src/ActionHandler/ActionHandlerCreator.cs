/*
 * Builds the first segment of a chain of responsibility: ten request handlers linked in a fixed
 * order from InitializeUnitsHandler to ExportCalcHandler, all sharing one calculations object and
 * one external message handler. A request that enters the head is tested by each handler in turn.
 * Each handler passes the request to its successor when the type does not match. GetMessageHandler
 * returns the head and records the tail in LastHandler, so the next creator can append its own
 * handlers after ExportCalcHandler.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class ActionHandlerCreator : IFcwHandlerCreator
    {
        /// <summary>
        /// Tail of the most recently built segment; it stays null until GetMessageHandler has run.
        /// </summary>
        private RequestHandler lastHandler;

        public RequestHandler LastHandler
        {
            get
            {
                return lastHandler;
            }

            set
            {
                lastHandler = value;
            }
        }

        #region IFcwHandlerCreator Members

        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            InitializeUnitsHandler initializeUnitsHandler = new InitializeUnitsHandler(fcwCalculations, iFcwExternalMessageHandler);
            // When a predecessor is given, this segment is appended after it. With null, the
            // returned handler becomes the head of a new chain.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(initializeUnitsHandler);
            }

            InitializeFcwCalculationsHandler initializeFcwCalculationsHandler = new InitializeFcwCalculationsHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeUnitsHandler.SetSuccessor(initializeFcwCalculationsHandler);

            InitializeHandler initializeHandler = new InitializeHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeFcwCalculationsHandler.SetSuccessor(initializeHandler);

            LoadParametersHandler loadParametersHandler = new LoadParametersHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeHandler.SetSuccessor(loadParametersHandler);

            OpenBinaryFileHandler openBinaryFileHandler = new OpenBinaryFileHandler(fcwCalculations, iFcwExternalMessageHandler);
            loadParametersHandler.SetSuccessor(openBinaryFileHandler);

            SaveReportHandler saveReportHandler = new SaveReportHandler(fcwCalculations, iFcwExternalMessageHandler);
            openBinaryFileHandler.SetSuccessor(saveReportHandler);

            WriteBinaryFileHandler writeBinaryFileHandler = new WriteBinaryFileHandler(fcwCalculations, iFcwExternalMessageHandler);
            saveReportHandler.SetSuccessor(writeBinaryFileHandler);

            ExportUIHandler exportUIHandler = new ExportUIHandler(fcwCalculations, iFcwExternalMessageHandler);
            writeBinaryFileHandler.SetSuccessor(exportUIHandler);

            ExportXmtrHandler exportXmtrHandler = new ExportXmtrHandler(fcwCalculations, iFcwExternalMessageHandler);
            exportUIHandler.SetSuccessor(exportXmtrHandler);

            ExportCalcHandler exportCalcHandler = new ExportCalcHandler(fcwCalculations, iFcwExternalMessageHandler);
            exportXmtrHandler.SetSuccessor(exportCalcHandler);

            // FcwHandlerManager reads this right after the call and passes it to the next creator
            // as its predecessor, so it has to be set before returning.
            LastHandler = exportCalcHandler;

            return initializeUnitsHandler;
        }

        #endregion
    }
}
