using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ModeSelectionSetupHandler
{
    /// <summary>
    /// Class used to create the mode selection setup handlers.
    /// </summary>
    public class ModeSelectionSetupHandlerCreator : IFcwHandlerCreator
    {
        /// <summary>
        /// Gets or sets the last handler created.
        /// </summary>
        /// <value>
        /// The last handler.
        /// </value>
        public RequestHandler LastHandler { get; set; }

        #region IFcwHandlerCreator Members

        /// <summary>
        /// Gets the message handler.
        /// </summary>
        /// <param name="requestHandler">Root of the handler chain.</param>
        /// <param name="fcwCalculations">FCW calculations.</param>
        /// <param name="iFcwExternalMessageHandler">Send and receive messages to DYF interface.</param>
        /// <returns>
        /// Return created message handler.
        /// </returns>
        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            // The get handler goes first, so a request passes the get handler before it reaches
            // the set handler.
            GetModeSelectionInfoHandler getModeSelectionHandler = new GetModeSelectionInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            // With a null root this handler starts a new chain, and the caller must link the
            // returned handler itself.
            if (requestHandler != null)
            {
                // If requestHandler exists, add getModeSelectionHandler as its successor.
                requestHandler.SetSuccessor(getModeSelectionHandler);
            }

            SetModeSelectionInfoHandler setModeSelectionHandler = new SetModeSelectionInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getModeSelectionHandler.SetSuccessor(setModeSelectionHandler);

            // Callers use LastHandler to attach the next group of handlers after the set handler.
            this.LastHandler = setModeSelectionHandler;

            // Return getModeSelectionHandler as the first handler of this chain.
            return getModeSelectionHandler;
        }

        #endregion

    }
}
