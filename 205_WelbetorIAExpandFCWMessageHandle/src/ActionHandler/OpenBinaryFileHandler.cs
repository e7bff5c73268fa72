/*
 * Handles the original open-binary-file request in the chain. Other message types pass to the
 * successor. A matching request has its data validated and, if valid, loaded through the shared
 * calculation object, and the outcome becomes a success or fail result inside the response.
 */
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using OpenBinaryFileRequestMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.OpenBinaryFileRequestMessage;
using OpenBinaryFileResponseMessage = Welbetor.IA.ExpandFcw.Datatypes.Messages.OpenBinaryFileResponseMessage;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.ActionHandler
{
    public class OpenBinaryFileHandler : RequestHandler
    {
        public OpenBinaryFileHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var openBinaryFileRequestMessage = requestMessage as OpenBinaryFileRequestMessage;
            if (openBinaryFileRequestMessage == null)
            {
                // Yields null when this handler is the chain's tail and nothing takes the request.
                return Successor?.ProcessDtmMessage(requestMessage);
            }

            var result = new FcwResultInfo { Result = FcwResult.Succeed };

            var ret = FcwCalculations.ValidateBinaryFile(openBinaryFileRequestMessage.Data);
            // A ReturnValue of zero means success, so a rejected file never reaches Initialize or
            // OpenBinaryFile.
            if (ret.ReturnValue == 0)
            {
                FcwCalculations.Initialize();
                ret = FcwCalculations.OpenBinaryFile(openBinaryFileRequestMessage.Data);
            }

            // Covers both a failed validation and a failed open: ret holds whichever call ran
            // last, so its ErrorInfo becomes the description.
            if (ret.ReturnValue != 0)
            {
                // Execute error process
                result.Result = FcwResult.Fail;
                result.Description = ret.ErrorInfo;
            }
            return new OpenBinaryFileResponseMessage(result);
        }
    }
}
