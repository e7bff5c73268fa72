/*
 * Handles a transmitter-parameter request by passing the request's setup information to
 * FcwCalculations.GetXmtrParam. It returns that result together with the error code the call fills
 * in. Any other request type goes to Successor, or gets null at the end of the chain.
 */
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

using FcwCalculations = Welbetor.IA.Fcw.Calculations.Interfaces.IFcwCalculations;

namespace Welbetor.IA.Fcw.MessageHandlers.PhysicalPropertySetupHandler
{
    public class GetXmtrParamHandler : RequestHandler
    {
        #region Constructor
        public GetXmtrParamHandler(FcwCalculations fcwCalculations,
            IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }
        #endregion
        #region Methods Of RequestHandler
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getXmtrParamRequestMessage = requestMessage as GetXmtrParamRequestMessage;

            if (getXmtrParamRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }
            // errorCode starts at 0 and is set through ref. It is not checked here, so the
            // response carries it unchanged and the receiver decides what a non-zero code means.
            int errorCode = 0;            
            var PhysicalPropertySetupInfo = FcwCalculations.GetXmtrParam(getXmtrParamRequestMessage.PhysicalPropertySetupInfo, ref errorCode);
            
            return new GetXmtrParamResponseMessage(errorCode, PhysicalPropertySetupInfo); 

        }        

        #endregion

    }
}
