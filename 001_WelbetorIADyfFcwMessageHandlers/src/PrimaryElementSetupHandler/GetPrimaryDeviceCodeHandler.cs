/*
 * Passes a GetPrimaryDeviceCode request's primary element info and device name to the calculation
 * layer. It returns the layer's output together with the error code it reports. Any other message
 * type goes to the successor handler, or yields null when none is set.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.PrimaryElementSetupHandler
{
    public class GetPrimaryDeviceCodeHandler:RequestHandler
    {
          public GetPrimaryDeviceCodeHandler(IFcwCalculations fcwCalculations, Interfaces.IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

          public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
          {
              GetPrimaryDeviceCodeRequestMessage getPrimaryDeviceCodeRequest = requestMessage as GetPrimaryDeviceCodeRequestMessage;

              if (getPrimaryDeviceCodeRequest == null)
              {
                  if (Successor != null)
                  {
                      return Successor.ProcessDtmMessage(requestMessage);
                  }
                  return null;
              }

              // The out argument replaces this 0, so the response carries whatever code
              // GetPrimaryDeviceCode sets.
              int errorCode = 0;
              var outputInfo =
                  FcwCalculations.GetPrimaryDeviceCode(getPrimaryDeviceCodeRequest.PrimaryElementInfo,
                      getPrimaryDeviceCodeRequest.PrimaryDeviceName, out errorCode);

              return new GetPrimaryDeviceCodeResponseMessage(errorCode, outputInfo);
          }
    }
}
