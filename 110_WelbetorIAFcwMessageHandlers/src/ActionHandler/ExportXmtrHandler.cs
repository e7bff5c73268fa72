/*
 * Handles ExportXmtrRequestMessage by calling ExportXmtr on the calculations object and wrapping
 * the returned string in an ExportXmtrResponseMessage. Requests of other types go to the
 * successor, or get null when the chain ends here. Failures of the caught argument, security,
 * file-system, unsupported and index exception types are reported as an ErrorResponseMessage with
 * the exception text. Other exception types are not caught here.
 */
using System;
using System.IO;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class ExportXmtrHandler : RequestHandler
    {
        /// <summary>
        /// Shared by the success path and the error setter. It carries the last response, even
        /// between separate requests.
        /// </summary>
        private FcwResponseMessage responseMessage;

        public ExportXmtrHandler(IFcwCalculations iFcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(iFcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            ExportXmtrRequestMessage exportXmtrRequestMessage = requestMessage as ExportXmtrRequestMessage;
            // A null result from the cast means the message belongs to another handler.
            if (exportXmtrRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // Derived exception types are listed ahead of ArgumentException and IOException, since
            // a catch for a base type placed first would make them unreachable and fail to
            // compile.
            try
            {
                string dataset = FcwCalculations.ExportXmtr();
                responseMessage = new ExportXmtrResponseMessage(dataset);
            }
            catch (ArgumentNullException e)
            {
                SetErrorResponseMessage(e.Message);
            }
            catch (ArgumentException e)
            {
                SetErrorResponseMessage(e.Message);
            }
            catch (System.Security.SecurityException e)
            {
                SetErrorResponseMessage(e.Message);
            }
            catch (PathTooLongException e)
            {
                SetErrorResponseMessage(e.Message);
            }
            catch (DirectoryNotFoundException e)
            {
                SetErrorResponseMessage(e.Message);
            }
            catch (IOException e)
            {
                SetErrorResponseMessage(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                SetErrorResponseMessage(e.Message);
            }
            catch (NotSupportedException e)
            {
                SetErrorResponseMessage(e.Message);
            }
            catch (IndexOutOfRangeException e)
            {
                SetErrorResponseMessage(e.Message);
            }

            return responseMessage;
        }

        private void SetErrorResponseMessage(string message)
        {
            responseMessage = new ErrorResponseMessage(message);
        }
    }
}
