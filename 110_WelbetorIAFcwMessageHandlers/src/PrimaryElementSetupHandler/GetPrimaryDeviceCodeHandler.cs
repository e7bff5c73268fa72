/*
 * Handles a primary-device-code request by passing the request's element info and device name to
 * FcwCalculations.GetPrimaryDeviceCode. It returns the resulting element info with the error code
 * that call fills in. Other request types go to Successor, or get null at the end of the chain.
 */
using Welbetor.IA.Fcw.Common.Utility;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

using FcwCalculations = Welbetor.IA.Fcw.Calculations.Interfaces.IFcwCalculations;

namespace Welbetor.IA.Fcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class GetPrimaryDeviceCodeHandler : RequestHandler
    {
        #region Constructor
        public GetPrimaryDeviceCodeHandler(FcwCalculations fcwCalculations,
            IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }
        #endregion
        #region Methods Of RequestHandler
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var getPrimaryDeviceCodeRequestMessage = requestMessage as GetPrimaryDeviceCodeRequestMessage;

            if (getPrimaryDeviceCodeRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
                return null;
            }
            // errorCode starts at 0 and is filled through ref. It is passed into the response
            // unchecked, so a non-zero code still produces a normal response object.
            int errorCode = 0;
            var primaryElementInfo = FcwCalculations.GetPrimaryDeviceCode(
                getPrimaryDeviceCodeRequestMessage.PrimaryElementInfo,
                getPrimaryDeviceCodeRequestMessage.PrimaryDeviceName, ref errorCode);

            return new GetPrimaryDeviceCodeResponseMessage(errorCode, primaryElementInfo);
        }
        #endregion

    }
}
