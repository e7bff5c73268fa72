/*
 * Answers GetDipprChemPosition requests by calling the calculations object's GetDipprChemPosition
 * with the request's FluidNameMethodCode, and returns both its return code and the value it writes
 * to its out argument. Other requests go to the successor.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.FluidSetupHandler
{
    public class GetDipprChemPositionHandler : RequestHandler
    {
        public GetDipprChemPositionHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetDipprChemPositionRequestMessage getDipprChemPositionRequestMessage = requestMessage as GetDipprChemPositionRequestMessage;

            if (getDipprChemPositionRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // Starts at -1 before the call; the response carries whatever value the call leaves
            // here, next to its return code, without checking either.
            int physicalProperty = -1;
            int returnValue = this.FcwCalculations.GetDipprChemPosition(getDipprChemPositionRequestMessage.FluidNameMethodCode, out physicalProperty);

            return new GetDipprChemPositionResponseMessage(returnValue, physicalProperty);
        }
    }
}
