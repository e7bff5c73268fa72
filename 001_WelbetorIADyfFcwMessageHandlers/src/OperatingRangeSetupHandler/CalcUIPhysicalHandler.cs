using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.OperatingRangeSetupHandler
{
    /// <summary>
    /// CalcUIPhysical Handler and inherits from RequestHandler.
    /// </summary>
    public class CalcUIPhysicalHandler : FcwMessageHandler.RequestHandler
    {
        /// <summary>
        /// Initializes a new instance of the CalcUIPhysicalHandler class.
        /// </summary>
        /// <param name="fcwCalculations">FCW Calculations</param>
        /// <param name="iFcwExternalMessageHandler">FCW External Message Handler</param>
        public CalcUIPhysicalHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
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
            CalcUIPhysicalRequestMessage message = requestMessage as CalcUIPhysicalRequestMessage;

            if (message == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // uiSetRef is an output filled in by CalcUiPhysical; it starts at 0 and is returned to
            // the caller unchanged if the call does not set it.
            int uiSetRef = 0;
            // The response carries the operating range object the calculation returns, not the one
            // the request sent in.
            Calculations.Datatypes.OperatingRangeInformation operatingRangeInformation = FcwCalculations.CalcUiPhysical(message.OperatingRangeInfo, ref uiSetRef);

            return new CalcUIPhysicalResponseMessage(operatingRangeInformation, uiSetRef);
        }
    }
}
