/*
 * Builds the chain of nine operating range setup request handlers, all sharing the given
 * calculations and external message handler objects. The handlers are created and linked one after
 * another with SetSuccessor. The first is returned as the chain's entry point, and the last is
 * kept in LastHandler so that another chain can be attached after it. A non-null handler passed in
 * gets the new first handler as its successor.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    /// <summary>
    /// OperatingRangeSetupHandler creator class.
    /// </summary>
    public class OperatingRangeSetupHandlerCreator : IFcwHandlerCreator
    {
        /// <summary>
        /// lastHandler of chain
        /// </summary>
        private FcwMessageHandler.RequestHandler lastHandler;

        /// <summary>
        /// Gets or sets the last handler preference.
        /// </summary>
        public FcwMessageHandler.RequestHandler LastHandler
        {
            // Until GetMessageHandler runs, this returns null for a new creator, unless a caller
            // has set it.
            get
            {
                return this.lastHandler;
            }

            set
            {
                this.lastHandler = value;
            }
        }

        /// <summary>
        /// Gets Message Handler method.
        /// </summary>
        /// <param name="requestHandler">Request Handler</param>
        /// <param name="fcwCalculations">FCW Calculations</param>
        /// <param name="iFcwExternalMessageHandler">FCW External Message Handler</param>
        /// <returns>FCW Message Handler</returns>
        public FcwMessageHandler.RequestHandler GetMessageHandler(FcwMessageHandler.RequestHandler requestHandler, IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
        {
            // Requests travel through GetOperatingRangeInfo, CalcUIPhysical, FillCustomGas,
            // FillCustomLiquid, FillGlobalVariableForLiquid, GasTempRangeCheck,
            // LiquidTempRangeCheck, FillGlobalVariableForGas and SetOperatingRangeInfo in that
            // order, until one of them accepts the request's type.
            GetOperatingRangeInfoHandler getOperatingRangeInfoHandler = new GetOperatingRangeInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            // When requestHandler is null, nothing precedes this chain, and the returned handler
            // must be used as its start.
            if (requestHandler != null)
            {
                requestHandler.SetSuccessor(getOperatingRangeInfoHandler);
            }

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

            // This handler is linked after the liquid range check, not next to
            // FillGlobalVariableForLiquidHandler, so moving it means relinking the handlers on
            // both sides of it.
            FillGlobalVariableForGasHandler fillGlobalVariableForGasHandler = new FillGlobalVariableForGasHandler(fcwCalculations, iFcwExternalMessageHandler);
            liquidTempRangeCheckHandler.SetSuccessor(fillGlobalVariableForGasHandler);

            SetOperatingRangeInfoHandler setOperatingRangeInfoHandler = new SetOperatingRangeInfoHandler(fcwCalculations, iFcwExternalMessageHandler);
            fillGlobalVariableForGasHandler.SetSuccessor(setOperatingRangeInfoHandler);

            // LastHandler holds the final link, whose successor is not set here, so a request that
            // none of the nine accepts ends with it unless a caller links a further chain to it.
            LastHandler = setOperatingRangeInfoHandler;

            // The first handler is returned, not requestHandler, so a caller that passed an
            // existing handler still gets this chain's start.
            return getOperatingRangeInfoHandler;
        }
    }
}
