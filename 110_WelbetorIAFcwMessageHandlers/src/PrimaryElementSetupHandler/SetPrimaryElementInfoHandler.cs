/*
 * Applies the primary element information carried by a request to the calculations object and
 * confirms with an empty response; requests of any other type go to the successor, or yield null
 * at the end of the chain.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;

namespace Welbetor.IA.Fcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class SetPrimaryElementInfoHandler : FcwMessageHandler.RequestHandler
    {
        public SetPrimaryElementInfoHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override Datatypes.Messages.FcwResponseMessage ProcessDtmMessage(Datatypes.Messages.FcwRequestMessage requestMessage)
        {
            var request = requestMessage as SetPrimaryElementInfoRequestMessage;
            if (request == null)
            {
                return Successor == null ? null : Successor.ProcessDtmMessage(requestMessage);
            }

            FcwCalculations.SetPrimaryElementInfo(request.PrimaryElementInfo);
            // The response carries no data, so it only signals that the setter call returned
            // without throwing.
            return new SetPrimaryElementInfoResponseMessage();
        }
    }
}
