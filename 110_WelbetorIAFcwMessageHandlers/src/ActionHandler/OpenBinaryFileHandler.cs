/*
 * Handles OpenBinaryFileRequestMessage by validating the request's binary data and, only when
 * validation reports ReturnValue 0, opening it through the calculations object. The outcome is
 * reported as an FcwResultInfo inside an OpenBinaryFileResponseMessage. Other requests go to the
 * successor.
 */
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class OpenBinaryFileHandler : RequestHandler
    {
        public OpenBinaryFileHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override Datatypes.Messages.FcwResponseMessage ProcessDtmMessage(Datatypes.Messages.FcwRequestMessage requestMessage)
        {
            OpenBinaryFileRequestMessage openBinaryFileRequestMessage = requestMessage as OpenBinaryFileRequestMessage;
            if (openBinaryFileRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // Starts as Succeed and is switched to Fail only when the last step that ran returned
            // nonzero.
            FcwResultInfo resultInfo = new FcwResultInfo();
            resultInfo.Result = FcwResult.Succeed;

            ResultInfo result = FcwCalculations.ValidateBinaryFile(openBinaryFileRequestMessage.Data);
            // Example: validation returning 2 skips OpenBinaryFile and reports Fail with the
            // validation's ErrorInfo. Validation returning 0 followed by an open returning 5
            // reports Fail with the open step's ErrorInfo.
            if (result.ReturnValue == 0)
            {
                result = FcwCalculations.OpenBinaryFile(openBinaryFileRequestMessage.Data);
            }

            if (result.ReturnValue != 0)
            {
                resultInfo.Result = FcwResult.Fail;
                resultInfo.Description = result.ErrorInfo;
            }

            return new OpenBinaryFileResponseMessage(resultInfo);
        }
    }
}
