namespace Welbetor.IA.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    using Welbetor.IA.Fcw.Calculations.Interfaces;
    using Welbetor.IA.Fcw.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;

    /// <summary>
    /// Class for <c>LiquidTempRangeCheckHandler</c>
    /// </summary>
    public class LiquidTempRangeCheckHandler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Method to initialize an instance of LiquidTempRangeCheckHandler
        /// </summary>
        /// <param name="fcwCalculations">See <paramref name="fcwCalculations"/></param>
        /// <param name="iFcwExternalMessageHandler">See <paramref name="iFcwExternalMessageHandler"/></param>
        public LiquidTempRangeCheckHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// This method handles the LiquidTempRangeCheckRequestMessage and returns LiquidTempRangeCheckResponseMessage
        /// which has the (minTemperature, maxTemperature) of the requested fluid.
        /// </summary>
        /// <param name="requestMessage">LiquidTempRangeCheckRequestMessage</param>
        /// <returns>An instance of LiquidTempRangeCheckResponseMessage</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // A failed cast means the request is meant for another handler in the chain.
            LiquidTempRangeCheckRequestMessage liquidTempRangeCheckRequest = requestMessage as LiquidTempRangeCheckRequestMessage;

            if (liquidTempRangeCheckRequest == null)
            {
                return (Successor != null) ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            // Both limits start at 0, so if the calculation leaves them untouched the response
            // reports a 0 to 0 range.
            double minTemperature = 0;
            double maxTemperature = 0;

            // The limits come back through the ref arguments rather than a return value.
            FcwCalculations.LiquidTempRangeCheck(liquidTempRangeCheckRequest.FluidName, ref minTemperature, ref maxTemperature);

            return new LiquidTempRangeCheckResponseMessage(minTemperature, maxTemperature);
        }
    }
}
