/*
 * Builds the fluid-setup part of the handler chain: eight handlers, from getting fluid setup info
 * through to setting it, are created with the same calculations and external message handler and
 * linked one after another. The first is attached to the handler passed in, if any, and is
 * returned as this section's head. LastHandler holds the last handler so that a following creator
 * can continue the chain from there.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler
{
    public class FluidSetupHandlerCreator : IFcwHandlerCreator
    {
        private RequestHandler lastHandler;

        public RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }

        public FluidSetupHandlerCreator()
        {
            
        }
        public RequestHandler GetMessageHandler(RequestHandler requestHandler
            , IFcwCalculations fcwCalculations
            , IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            //GetFluidSetupInfo
            GetFluidSetupInfoHandler getFluidSetupInfoHandler = new GetFluidSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);

            // With a null predecessor, this section stands alone and is reachable only through the
            // returned head.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getFluidSetupInfoHandler);
            }

            //GetDipprChemPosition
            GetDipprChemPositionHandler getDipprChemPositionHandler =
                new GetDipprChemPositionHandler(fcwCalculations, iFcwExternalMessageHandler);
            // Each SetSuccessor replaces any successor already set, so linking these handlers a
            // second time would cut off whatever had followed.
            getFluidSetupInfoHandler.SetSuccessor(getDipprChemPositionHandler);

            //InitializeGasCustom
            InitializeGasCustomHandler initializeGasCustomHandler =
                new InitializeGasCustomHandler(fcwCalculations, iFcwExternalMessageHandler);
            getDipprChemPositionHandler.SetSuccessor(initializeGasCustomHandler);


            //InitializeLiquidCustom
            InitializeLiquidCustomHandler initializeLiquidCustomHandler =
                new InitializeLiquidCustomHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeGasCustomHandler.SetSuccessor(initializeLiquidCustomHandler);


            // InitializeIsentropicValAndRefDensValue
            InitializeIsentropicValAndRefDensValueHandler initializeIsentropicValAndRefDensValueHandler =
                new InitializeIsentropicValAndRefDensValueHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeLiquidCustomHandler.SetSuccessor(initializeIsentropicValAndRefDensValueHandler);


            // InitializeDensityandViscosityForCustom
            InitializeDensityandViscosityForCustomHandler initializeDensityandViscosityForCustomHandler =
                new InitializeDensityandViscosityForCustomHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeIsentropicValAndRefDensValueHandler.SetSuccessor(initializeDensityandViscosityForCustomHandler);

            // SetFluidNameMethodCode
            SetFluidNameMethodCodeHandler setFluidNameMethodCodeHandler =
                new SetFluidNameMethodCodeHandler(fcwCalculations, iFcwExternalMessageHandler);
            initializeDensityandViscosityForCustomHandler.SetSuccessor(setFluidNameMethodCodeHandler);

            // SetFluidSetupInfo
            SetFluidSetupInfoHandler setFluidSetupInfiHandler =
                new SetFluidSetupInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            setFluidNameMethodCodeHandler.SetSuccessor(setFluidSetupInfiHandler);

            // LastHandler is set only after all links exist, so a creator reading it attaches
            // after SetFluidSetupInfoHandler rather than in the middle of this section.
            this.LastHandler = setFluidSetupInfiHandler;

            // Returning the first handler rather than the last lets a caller that starts here send
            // messages through all eight handlers in turn.
            return getFluidSetupInfoHandler;
        }
    }
}
