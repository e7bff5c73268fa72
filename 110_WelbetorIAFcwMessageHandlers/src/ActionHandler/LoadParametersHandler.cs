/*
 * Answers LoadParametersRequestMessage with a LoadParametersResponseMessage built from the
 * constant 0, without calling the calculations object or the host. Other requests pass to the
 * successor, or produce null at the end of the chain.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class LoadParametersHandler : RequestHandler
    {
        public LoadParametersHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override Datatypes.Messages.FcwResponseMessage ProcessDtmMessage(Datatypes.Messages.FcwRequestMessage requestMessage)
        {
            LoadParametersRequestMessage loadParametersRequestMessage = requestMessage as LoadParametersRequestMessage;
            if (loadParametersRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // The request's contents are never read, so every matching request gets an identical
            // response.
            return new LoadParametersResponseMessage(0);
        }
    }
}
