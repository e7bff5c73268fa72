using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ModeSelectionSetupHandler
{
    /// <summary>
    /// Class to create chain of command for Mode Selection setup messages between UI and Server.
    /// </summary>
    public class ModeSelectionSetupHandlerCreator : IFcwHandlerCreator
    {
        #region Private Members
        /// <summary>
        /// Null until GetMessageHandler runs, then the tail of this segment.
        /// </summary>
        private RequestHandler lastHandler;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the last handler in the chain
        /// </summary>
        public RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        public ModeSelectionSetupHandlerCreator()
            : base()
        {
            // Do Nothing
        }

        /// <summary>
        /// Get Request Chain
        /// </summary>
        /// <param name="requestHandler">Request Handler</param>
        /// <param name="fcwCalculations">FcwCalculations interface</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler interface</param>
        /// <returns>RequestHandler</returns>
        public RequestHandler GetMessageHandler(RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            // This handler keeps initialization state, so each chain built here has its own and
            // starts uninitialized.
            GetModeSelectionInfoHandler getModeSelectionInfoHandler = new GetModeSelectionInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            // Without a previous handler, the returned head is the only way into this segment.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getModeSelectionInfoHandler);
            }

            SetModeSelectionInfoHandler setModeSelectionInfoHandler = new SetModeSelectionInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            getModeSelectionInfoHandler.SetSuccessor(setModeSelectionInfoHandler);

            // The tail is exposed so that another creator can link after it.
            LastHandler = setModeSelectionInfoHandler;

            return getModeSelectionInfoHandler;
        }
    }
}
