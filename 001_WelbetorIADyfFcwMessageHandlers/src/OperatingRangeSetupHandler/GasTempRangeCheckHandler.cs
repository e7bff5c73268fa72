using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    /// <summary>
    /// Gas Temp Range Check Handler and inherits from RequestHandler.
    /// </summary>
    public class GasTempRangeCheckHandler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the GasTempRangeCheckHandler class.
        /// </summary>
        /// <param name="fcwCalculations">FCW Calculations</param>
        /// <param name="iFcwExternalMessageHandler">FCW External Message Handler</param>
        public GasTempRangeCheckHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            GasTempRangeCheckRequestMessage message = requestMessage as GasTempRangeCheckRequestMessage;

            if (message == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // Both limits are ref outputs; any limit GasTempRangeCheck leaves unset is reported as
            // 0.0.
            double minimumTemperature = 0.0d;
            double maximumTemperature = 0.0d;

            FcwCalculations.GasTempRangeCheck(message.FluidName, ref minimumTemperature, ref maximumTemperature);

            return new GasTempRangeCheckResponseMessage(minimumTemperature, maximumTemperature);
        }
    }
}
