/*
 * Applies a set-gas-expansion request by handing its GasExpansionInfo to the calculation object
 * through IFcwCalculations2 and replying with a plain acknowledgement. Other messages go on to the
 * successor.
 */
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.FlowCoefficientAndGasExpansionSetupHandler
{
    public class SetGasExpansionInfoHandler : RequestHandler
    {
        public SetGasExpansionInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var setGasExpansionInfoRequestMessage = requestMessage as SetGasExpansionInfoRequestMessage;
            if (setGasExpansionInfoRequestMessage != null)
            {
                (FcwCalculations as IFcwCalculations2).SetGasExpansionInfo(setGasExpansionInfoRequestMessage.GasExpansionInfo);
                // The reply takes no arguments, so a failing setter surfaces only as an exception
                // thrown out of this method.
                return new SetGasExpansionInfoResponseMessage();
            }
            return Successor?.ProcessDtmMessage(requestMessage);
        }
    }
}
