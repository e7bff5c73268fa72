/*
 * Handles open-binary-file requests by validating the supplied data and, only when validation
 * succeeds, opening it through the calculations object; other requests go to the successor. The
 * outcome is reported as a success, or as an error carrying the failing step's ErrorInfo.
 */
using Welbetor.IA.Dyf.Fcw.Calculations.Datatypes;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ActionHandler
{
    public class OpenBinaryFileHandler : RequestHandler
    {
        public OpenBinaryFileHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            OpenBinaryFileRequestMessage openBinaryFileRequestMessage = requestMessage as OpenBinaryFileRequestMessage;

            if (openBinaryFileRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // The result starts as success and is switched to error only when a calculation call
            // returns a nonzero code.
            FcwResultInfo result = new FcwResultInfo();     
            result.Result = FcwResult.Success;

            //Calling Validation Method.
            ResultInfo res = this.FcwCalculations.
                   ValidateBinaryFile(openBinaryFileRequestMessage.Data);

            //If validation is successful, calling LoadBinaryFile Method.
            if (res.ReturnValue == 0)
            {
                // Opening reuses res, so the check below sees the open's code when validation
                // passed and the validation's code otherwise. For example, a validation code of 3
                // skips the open and reports the validation's ErrorInfo.
                res = this.FcwCalculations.OpenBinaryFile(openBinaryFileRequestMessage.Data);
            }

            //If validation or LoadBinaryFile Fails Error with error info string must be set.
            if (res.ReturnValue != 0)
            {
                result.Result = FcwResult.Error;
                result.Description = res.ErrorInfo;
            }
       
            return new OpenBinaryFileResponseMessage(result);           
        }
    }
}
