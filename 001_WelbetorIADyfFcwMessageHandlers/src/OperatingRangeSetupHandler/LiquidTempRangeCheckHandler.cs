using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    /// <summary>
    /// Liquid Temp Range Check Handler and inherits from RequestHandler.
    /// </summary>
    public class LiquidTempRangeCheckHandler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the LiquidTempRangeCheckHandler class.
        /// </summary>
        /// <param name="fcwCalculations">FCW Calculations</param>
        /// <param name="iFcwExternalMessageHandler">FCW External Message Handler</param>
        public LiquidTempRangeCheckHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// Overridden Process method.
        /// </summary>
        /// <param name="requestMessage">Request Message</param>
        /// <returns>Response Message</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            LiquidTempRangeCheckRequestMessage message = requestMessage as LiquidTempRangeCheckRequestMessage;

            if (message == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // Both limits are ref outputs; any limit LiquidTempRangeCheck leaves unset is reported
            // as 0.0.
            double minimumTemperature = 0.0d;
            double maximumTemperature = 0.0d;

            FcwCalculations.LiquidTempRangeCheck(message.FluidName, ref minimumTemperature, ref maximumTemperature);

            return new LiquidTempRangeCheckResponseMessage(minimumTemperature, maximumTemperature);
        }
    }
}
