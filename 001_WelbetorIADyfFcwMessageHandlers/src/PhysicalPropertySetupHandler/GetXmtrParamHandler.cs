/*
 * Runs the transmitter-parameter calculation on the physical-property setup carried by a
 * GetXmtrParam request. It returns the calculated setup together with the error code from that
 * calculation. Any other message type goes to the successor handler, or yields null when none is
 * set.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.PhysicalPropertySetupHandler
{
    public class GetXmtrParamHandler : RequestHandler
    {
        public GetXmtrParamHandler(IFcwCalculations fcwCalculations, Interfaces.IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetXmtrParamRequestMessage getXmtrParamRequestMessage = requestMessage as GetXmtrParamRequestMessage;

            if (getXmtrParamRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }

            // The out argument replaces this 0, so the response carries whatever code GetXmtrParam
            // reports.
            int errorCode = 0;
            Calculations.Datatypes.PhysicalPropertySetupInformation outputInfo =
                FcwCalculations.GetXmtrParam(getXmtrParamRequestMessage.PhysicalPropertySetupInfo, out errorCode);

            // The output setup is returned whatever the error code is; the caller is left to check
            // the code.
            return new GetXmtrParamResponseMessage(errorCode, outputInfo);
        }
    }
}
