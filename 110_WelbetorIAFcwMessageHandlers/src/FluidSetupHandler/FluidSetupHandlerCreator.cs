/*
 * Builds the fluid-setup part of a chain of responsibility and returns its head. Eight handlers
 * are created sharing the same calculations and external-message references, then linked one after
 * another with SetSuccessor. A request entering the head is offered to each handler in turn until
 * one whose type test matches. A message none of them matches reaches the tail and yields null,
 * unless further handlers are linked after it. When an existing handler is passed in, the new head
 * becomes its successor, so the fluid-setup handlers extend that chain.
 */
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler
{   
    public class FluidSetupHandlerCreator : IFcwHandlerCreator
    {
        #region Private Members
        /// <summary>
        /// Tail of the most recently built chain; it stays null until GetMessageHandler has run.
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
        public FluidSetupHandlerCreator() : base()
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
            GetFluidSetupInfoHandler getFluidSetupInfoHandler = new GetFluidSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            // A null requestHandler starts a fresh chain; otherwise the existing handler forwards
            // its unmatched messages into this one.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getFluidSetupInfoHandler);
            }
            GetDipprChemPositionHandler getDipprChemPositionHandler = new GetDipprChemPositionHandler(fcwCalculations, iFcwExternalMessageHandler);
            getFluidSetupInfoHandler.SetSuccessor(getDipprChemPositionHandler);

            InitializeGasCustomHandler initializeGasCustomHandler = new InitializeGasCustomHandler(fcwCalculations, iFcwExternalMessageHandler);
            getDipprChemPositionHandler.SetSuccessor(initializeGasCustomHandler);

            InitializeLiquidCustomHandler initializeLiquidCustomHandler = new InitializeLiquidCustomHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeGasCustomHandler.SetSuccessor(initializeLiquidCustomHandler);

            InitializeIsentropicValAndRefDensValueHandler initializeIsentropicValAndRefDensValueHandler = new InitializeIsentropicValAndRefDensValueHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeLiquidCustomHandler.SetSuccessor(initializeIsentropicValAndRefDensValueHandler);

            InitializeDensityandViscosityForCustomHandler initializeDensityandViscosityForCustomHandler = new InitializeDensityandViscosityForCustomHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeIsentropicValAndRefDensValueHandler.SetSuccessor(initializeDensityandViscosityForCustomHandler);

            SetFluidNameMethodCodeHandler setFluidNameMethodCodeHandler = new SetFluidNameMethodCodeHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeDensityandViscosityForCustomHandler.SetSuccessor(setFluidNameMethodCodeHandler);

            SetFluidSetupInfoHandler setFluidSetupInfoHandler = new SetFluidSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            setFluidNameMethodCodeHandler.SetSuccessor(setFluidSetupInfoHandler);

            // Recording the tail lets a caller pass it as requestHandler to another creator, which
            // appends that creator's handlers after SetFluidSetupInfoHandler; calling
            // GetMessageHandler again replaces it with the new chain's tail.
            LastHandler = setFluidSetupInfoHandler;

            // The head, not the tail, is returned, so messages sent to it pass through all eight
            // handlers in the order they were linked above.
            return getFluidSetupInfoHandler;
        }
    }
}
