/*
 * Handles save-report requests by asking the calculations object to save a report to the requested
 * file path using the requested culture, then returns the report text it gives back; other
 * requests go to the successor. The listed argument and format exceptions from that call become an
 * error response carrying the exception message, while any other exception propagates to the
 * caller.
 */
using System;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ActionHandler
{
    public class SaveReportHandler : RequestHandler
    {
        /// <summary>
        /// Represents Response Message
        /// </summary>
        private FcwResponseMessage responseMessage;

        public SaveReportHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            SaveReportRequestMessage saveReportRequestMessage = requestMessage as SaveReportRequestMessage;

            if (saveReportRequestMessage == null)
            {
                if (this.Successor != null)
                {
                    return this.Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // Catch order matters: ArgumentNullException and ArgumentOutOfRangeException derive
            // from ArgumentException, and FileFormatException derives from FormatException, so
            // each subtype must be caught before its base type.
            try
            {
                string reportData = this.FcwCalculations.SaveReport(saveReportRequestMessage.FilePath, saveReportRequestMessage.CultureInfo);

                this.responseMessage = new SaveReportResponseMessage(reportData);
            }
            catch (System.ArgumentNullException fileNameNull)
            {
                this.SetErrorResponseMessage(fileNameNull.Message);
            }
            catch (System.ArgumentOutOfRangeException filePathLengthOut)
            {
                this.SetErrorResponseMessage(filePathLengthOut.Message);
            }
            catch (System.ArgumentException csvExtensionFileNotValid)
            {
                this.SetErrorResponseMessage(csvExtensionFileNotValid.Message);
            }
            catch (System.IO.FileFormatException reportStringLengthNull)
            {
                this.SetErrorResponseMessage(reportStringLengthNull.Message);
            }
            catch (System.FormatException reportStringInvalidFormat)
            {
                this.SetErrorResponseMessage(reportStringInvalidFormat.Message);
            }

            // The response is kept in a field shared across calls, but every path that reaches
            // here has overwritten it in this call, either with the report or with an error.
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
