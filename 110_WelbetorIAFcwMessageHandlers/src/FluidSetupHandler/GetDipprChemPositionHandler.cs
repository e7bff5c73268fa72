/*
 * Answers requests for a fluid's Dippr chemical position by asking the calculations layer with the
 * request's fluid name method code. The position and a success flag are returned together in a
 * GetDipprChemPositionResponseMessage, and other message types are forwarded along the handler
 * chain.
 */
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.FluidSetupHandler
{
    public class GetDipprChemPositionHandler : RequestHandler
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">IFcwCalculations</param>
        /// <param name="iFcwExternalMessageHandler">IFcwExternalMessageHandler</param>
        public GetDipprChemPositionHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
            // Do Nothing
        }

        /// <summary>
        /// Method to process the incoming GetDipprChemPositionRequestMessage
        /// </summary>
        /// <param name="requestMessage">FcwRequestMessage</param>
        /// <returns>Return GetDipprChemPositionResponseMessage if the request message is of type GetDipprChemPositionRequestMessage,
        /// Otherwise pass successive request to next handler.</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetDipprChemPositionRequestMessage getDipprChemPositionRequestMessage = requestMessage as GetDipprChemPositionRequestMessage;

            if (getDipprChemPositionRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }
            // Starts at -1 and is filled by reference; if the calculation leaves it untouched, the
            // response carries -1.
            int chemicalPosition = -1;
            FcwResultInfo result = new FcwResultInfo();
            // The result is assumed to succeed and is downgraded only when the returned status
            // differs from FCW_SUCCESS; for example, any non-success code gives Fail while the
            // position still goes into the response.
            result.Result = FcwResult.Succeed;

            Welbetor.IA.Fcw.Calculations.Datatypes.ResultInfo returnStatus = FcwCalculations.GetDipprChemPosition(getDipprChemPositionRequestMessage.FluidNameMethodCode, ref chemicalPosition);

            if (returnStatus.ReturnValue != Welbetor.IA.Fcw.Calculations.Datatypes.SuccessCode.FCW_SUCCESS)
            {
                result.Result = FcwResult.Fail;
            }
            
            // A response is returned on both outcomes, so callers must check the result flag
            // rather than expect an error message.
            return new GetDipprChemPositionResponseMessage(result, chemicalPosition);            
        }
    }
}
