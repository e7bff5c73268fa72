/*
 * Handles save-report requests in a chain of handlers. A message that is not a
 * SaveReportRequestMessage is passed on to the successor. A matching message has its file path and
 * culture handed to the calculations layer, and the path that layer returns goes back in a
 * SaveReportResponseMessage. Argument, file-format and format exceptions from the save become an
 * ErrorResponseMessage carrying the exception text, and any other exception reaches the caller.
 * The response is built in an instance field that SetErrorResponseMessage also writes.
 */
using System;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class SaveReportHandler : RequestHandler
    {
        #region Instance members

        /// <summary>
        /// Response for the current call, written by the try block or by SetErrorResponseMessage
        /// and read back at the end of ProcessDtmMessage; each handled call overwrites it before
        /// returning it.
        /// </summary>
        private FcwResponseMessage responseMessage;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">Reference to FcwCalculation</param>
        /// <param name="iFcwExternalMessageHandler">reference to FcwExternalMessageHandler</param>
        public SaveReportHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// Processes the SaveReportRequestMessage
        /// </summary>
        /// <param name="requestMessage">Fcw Request Message</param>
        /// <returns>Returns ErrorResponseMessage for error cases or returns SaveReportResponseMessage for success case</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            var saveReportRequestMessage = requestMessage as SaveReportRequestMessage;

            if (saveReportRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                // At the tail of the chain, an unmatched message yields null rather than an error
                // response.
                return null;
            }

            // The catch clauses run from derived to base type: ArgumentNullException and
            // ArgumentOutOfRangeException must come before ArgumentException, and
            // FileFormatException, a FormatException subtype, must come before FormatException, or
            // C# rejects the later clause as unreachable.
            try
            {
                string filePath = FcwCalculations.SaveReport(saveReportRequestMessage.FilePath, saveReportRequestMessage.CultureInfo);
                responseMessage = new SaveReportResponseMessage(filePath);
            }
            catch (ArgumentNullException ArgumentNullExe)
            {
                SetErrorResponseMessage(ArgumentNullExe.Message);
            }
            catch (ArgumentOutOfRangeException ArgumentOutOfRangeExe)
            {
                SetErrorResponseMessage(ArgumentOutOfRangeExe.Message);
            }
            catch (ArgumentException ArgumentExe)
            {
                SetErrorResponseMessage(ArgumentExe.Message);
            }
            catch (System.IO.FileFormatException FileFormatExe)
            {
                SetErrorResponseMessage(FileFormatExe.Message);
            }
            catch (FormatException FormatExe)
            {
                SetErrorResponseMessage(FormatExe.Message);
            }

            return responseMessage;
        }

        /// <summary>
        /// To create the Error Response Message
        /// </summary>
        /// <param name="message">Error message</param>
        private void SetErrorResponseMessage(String message)
        {
            responseMessage = new ErrorResponseMessage(message);
        }

    }
}
