/*
 * Answers load-parameters requests in the handler chain and forwards every other request to its
 * successor, returning null when there is no successor.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ActionHandler
{
    public class LoadParametersHandler : RequestHandler
    {
        public LoadParametersHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            LoadParametersRequestMessage loadParametersRequestMessage = requestMessage as LoadParametersRequestMessage;

            if (loadParametersRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }
            // The response is built with a fixed value of 0 and no calculation method is called,
            // so a load-parameters request does nothing to the calculations object.
            return new LoadParametersResponseMessage(0);
        }
    }
}
