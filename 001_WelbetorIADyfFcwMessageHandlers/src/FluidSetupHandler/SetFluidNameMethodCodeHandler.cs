/*
 * Sends the fluid name from the request to the calculation layer to set the fluid name method
 * code, and reports the outcome flag in the response. Unrelated request types go to the successor,
 * or produce null when there is none.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler
{
    public class SetFluidNameMethodCodeHandler : RequestHandler
    {
        public SetFluidNameMethodCodeHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SetFluidNameMethodCodeRequestMessage setFluidNameMethodCodeRequestMessage = requestMessage as SetFluidNameMethodCodeRequestMessage;

            if (setFluidNameMethodCodeRequestMessage == null)
            {
                return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            // Starts at 0 and is filled in through the ref argument. Whatever value the
            // calculation leaves is copied into the response unchanged, so 0 is reported if the
            // call never writes it.
            int isSuccess = 0;
            FcwCalculations.SetFluidNameMethodCode(setFluidNameMethodCodeRequestMessage.FluidName, ref isSuccess);

            return new SetFluidNameMethodCodeResponseMessage(isSuccess);
        }
    }
}
