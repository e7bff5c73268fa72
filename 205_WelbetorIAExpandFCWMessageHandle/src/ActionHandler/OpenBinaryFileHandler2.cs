/*
 * Handles the version-2 open-binary-file request; any other message goes to the successor. A
 * matching request is validated and then opened through the IFcwCalculations2 methods of the
 * shared calculation object. Unlike the older handler, it makes no Initialize call between the two
 * steps.
 */
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Datatypes;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.ActionHandler
{
    public class OpenBinaryFileHandler2 : RequestHandler
    {
        public OpenBinaryFileHandler2(IFcwCalculations iFcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(iFcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var openBinaryFileRequestMessage = requestMessage as OpenBinaryFileRequestMessage2;
            if (openBinaryFileRequestMessage == null)
            {
                return Successor?.ProcessDtmMessage(requestMessage);
            }

            var result = new FcwResultInfo { Result = FcwResult.Succeed };

            // The calculation object is cast to IFcwCalculations2 with as, and the result is used
            // at once, so this path relies on the object implementing that interface.
            ResultInfo resultInfo = (FcwCalculations as IFcwCalculations2).ValidateBinaryFile2(openBinaryFileRequestMessage.Data);
            if (resultInfo.ReturnValue == 0)
            {
                resultInfo = (FcwCalculations as IFcwCalculations2).OpenBinaryFile2(openBinaryFileRequestMessage.Data);
            }

            // A nonzero ReturnValue from either step yields Fail with that step's ErrorInfo; zero
            // from both keeps the Succeed set above.
            if (resultInfo.ReturnValue != 0)
            {
                // Execute error process
                result.Result = FcwResult.Fail;
                result.Description = resultInfo.ErrorInfo;
            }
            return new OpenBinaryFileResponseMessage2(result);
        }
    }
}
