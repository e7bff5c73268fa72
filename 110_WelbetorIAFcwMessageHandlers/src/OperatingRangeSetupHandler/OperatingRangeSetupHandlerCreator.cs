/*
 * Builds the chain of request handlers for operating range setup and links it behind an existing
 * handler. Each handler passes any request it cannot cast to its own type to its successor, so the
 * order set here is the order in which handlers are tried. The creator keeps the chain's tail in
 * LastHandler and returns its head.
 */
namespace Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    using Welbetor.IA.Fcw.Calculations.Interfaces;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// Creator class for <c>OperatingRangeSetupHandler</c>
    /// </summary>
    public class OperatingRangeSetupHandlerCreator : IFcwHandlerCreator
    {
        /// <summary>
        /// The last handler in the chain
        /// </summary>
        private FcwMessageHandler.RequestHandler lastHandler;

        /// <summary>
        /// Gets or sets the LastHandler
        /// </summary>
        public FcwMessageHandler.RequestHandler LastHandler
        {
            get { return lastHandler; }
            set { lastHandler = value; }
        }

        /// <summary>
        /// This method is used to link all the handlers needed for handling tasks in OperatingRangeSetupHandler.
        /// </summary>
        /// <param name="requestHandler">instance of requestHandler</param>
        /// <param name="fcwCalculations">See <paramref name="fcwCalculations"/></param>
        /// <param name="iFcwExternalMessageHandler">See <paramref name="iFcwExternalMessageHandler"/></param>
        /// <returns>FcwMessageHandler.RequestHandler</returns>
        public FcwMessageHandler.RequestHandler GetMessageHandler(FcwMessageHandler.RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            // This handler is the head of the chain. When requestHandler is given, the head is
            // linked behind it, so requests the earlier chain does not match flow into this one.
            // With a null requestHandler, the returned head starts a chain of its own.
            GetOperatingRangeInfoHandler getOperatingRangeInfoHandler = new GetOperatingRangeInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getOperatingRangeInfoHandler);
            }

            // From here each new handler becomes the successor of the one before, giving the order
            // GetOperatingRangeInfo, CalcUIPhysical, FillCustomGas, FillCustomLiquid,
            // FillGlobalVariableForLiquid, GasTempRangeCheck, LiquidTempRangeCheck,
            // FillGlobalVariableForGas, SetOperatingRangeInfo.
            CalcUIPhysicalHandler calcUIPhysicalHandler = new CalcUIPhysicalHandler(fcwCalculations, iFcwExternalMessageHandler);
            getOperatingRangeInfoHandler.SetSuccessor(calcUIPhysicalHandler);
            FillCustomGasHandler fillCustomGasHandler = new FillCustomGasHandler(fcwCalculations, iFcwExternalMessageHandler);
            calcUIPhysicalHandler.SetSuccessor(fillCustomGasHandler);
            FillCustomLiquidHandler fillCustomLiquidHandler = new FillCustomLiquidHandler(fcwCalculations, iFcwExternalMessageHandler);
            fillCustomGasHandler.SetSuccessor(fillCustomLiquidHandler);
            FillGlobalVariableForLiquidHandler fillGlobalVariableForLiquidHandler = new FillGlobalVariableForLiquidHandler(fcwCalculations, iFcwExternalMessageHandler);
            fillCustomLiquidHandler.SetSuccessor(fillGlobalVariableForLiquidHandler);
            GasTempRangeCheckHandler gasTempRangeCheckHandler = new GasTempRangeCheckHandler(fcwCalculations, iFcwExternalMessageHandler);
            fillGlobalVariableForLiquidHandler.SetSuccessor(gasTempRangeCheckHandler);
            LiquidTempRangeCheckHandler liquidTempRangeCheckHandler = new LiquidTempRangeCheckHandler(fcwCalculations, iFcwExternalMessageHandler);
            gasTempRangeCheckHandler.SetSuccessor(liquidTempRangeCheckHandler);

            FillGlobalVariableForGasHandler fillGlobalVariableForGasHandler = new FillGlobalVariableForGasHandler(fcwCalculations, iFcwExternalMessageHandler);
            liquidTempRangeCheckHandler.SetSuccessor(fillGlobalVariableForGasHandler);

            SetOperatingRangeInfoHandler setOperatingRangeInfoHandler = new SetOperatingRangeInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            fillGlobalVariableForGasHandler.SetSuccessor(setOperatingRangeInfoHandler);

            // SetOperatingRangeInfoHandler is the tail. Storing it lets a caller attach further
            // handlers after this chain. A request that no handler here matches goes to whatever
            // successor the tail is given, or gets null.
            LastHandler = setOperatingRangeInfoHandler;
            return getOperatingRangeInfoHandler;
        }
    }
}
