/*
 * Handles write-binary-file requests: the calculations object first produces the binary data, then
 * up to three CSV files are optionally exported into the FlowNaviPath folder, and the data is
 * returned together with each export's result. Other requests go to the successor. Argument,
 * security, path, I/O, access, unsupported-operation and index exceptions from any of these steps
 * become an error response carrying the exception message, while other exceptions propagate.
 */
using System;
using System.Security;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using System.IO;
using Welbetor.IA.Dyf.Fcw.UI.Common;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ActionHandler
{
    public class WriteBinaryFileHandler : RequestHandler
    {
        /// <summary>
        /// Represents Response Message
        /// </summary>
        private FcwResponseMessage responseMessage;

        public WriteBinaryFileHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            WriteBinaryFileRequestMessage writeBinaryFileRequestMessage = requestMessage as WriteBinaryFileRequestMessage;

            if (writeBinaryFileRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // Catch order matters: ArgumentNullException must precede its base ArgumentException,
            // and PathTooLongException and DirectoryNotFoundException must precede their base
            // IOException, or the later clauses would be unreachable.
            try
            {
                // The binary data is produced first, so if this call throws, no export is
                // attempted and the response is an error.
                var data = FcwCalculations.WriteBinaryFile();
                // Each export result stays null when its flag is off; with only
                // IsExportFlowParamUI set, for example, the Calc and Xmtr results are null.
                string resultFlowParamCalc = null;
                string resultFlowParamUI = null;
                string resultFlowParamXmtr = null;

                // Exports run in the order Calc, UI, Xmtr; if one throws, files written by earlier
                // exports are left in place and the response is still an error.
                if (writeBinaryFileRequestMessage.IsExportFlowParamCalc)
                {
                    var flowParamCalcFileSavePath = Path.Combine(
                        Constants.FlowNaviPath,
                        "FlowParamCalc.CSV");
                    resultFlowParamCalc = FcwCalculations.ExportCalc(flowParamCalcFileSavePath);

                }
                if (writeBinaryFileRequestMessage.IsExportFlowParamUI)
                {
                    var flowParamUIFileSavePath = Path.Combine(
                        Constants.FlowNaviPath,
                        "FlowParamUI.CSV");
                    resultFlowParamUI = FcwCalculations.ExportUI(flowParamUIFileSavePath);
                }
                if (writeBinaryFileRequestMessage.IsExportFlowParamXmtr)
                {
                    var flowParamXmtrFileSavePath = Path.Combine(
                        Constants.FlowNaviPath,
                        "FlowParamXmtr.CSV");
                    resultFlowParamXmtr = FcwCalculations.ExportXmtr(flowParamXmtrFileSavePath);
                }

                this.responseMessage = new WriteBinaryFileResponseMessage(data,
                    resultFlowParamCalc, resultFlowParamUI, resultFlowParamXmtr);
            }
            catch (ArgumentNullException argumentNullException)
            {
                this.SetErrorResponseMessage(argumentNullException.Message);
            }
            catch (ArgumentException argumentException)
            {
                this.SetErrorResponseMessage(argumentException.Message);
            }
            catch (SecurityException securityException)
            {
                this.SetErrorResponseMessage(securityException.Message);
            }
            catch (PathTooLongException pathTooLongException)
            {
                this.SetErrorResponseMessage(pathTooLongException.Message);
            }
            catch (DirectoryNotFoundException directoryNotFoundException)
            {
                this.SetErrorResponseMessage(directoryNotFoundException.Message);
            }
            catch (IOException iOException)
            {
                this.SetErrorResponseMessage(iOException.Message);
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                this.SetErrorResponseMessage(unauthorizedAccessException.Message);
            }
            catch (NotSupportedException notSupportedException)
            {
                this.SetErrorResponseMessage(notSupportedException.Message);
            }
            catch (IndexOutOfRangeException indexOutOfRangeException)
            {
                this.SetErrorResponseMessage(indexOutOfRangeException.Message);
            }

            // The field is overwritten on every path that reaches this return, so a response from
            // an earlier call is never returned.
            return this.responseMessage;
        }

        /// <summary>
        /// Used to Set Error Response Message
        /// </summary>
        /// <param name="message">Error message</param>
        private void SetErrorResponseMessage(string message)
        {
            responseMessage = new ErrorResponseMessage(message);
        }
    }
}
