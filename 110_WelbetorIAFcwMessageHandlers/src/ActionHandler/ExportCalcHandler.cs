/*
 * Handles ExportCalcRequestMessage by asking the calculations object for its calc export as a
 * string and wrapping it in an ExportCalcResponseMessage. Any other request type is forwarded to
 * the successor, or answered with null at the end of the chain. The listed argument, security,
 * file-system, unsupported-operation and index exceptions become an ErrorResponseMessage that
 * carries the exception text, instead of propagating. Exceptions of any other type still reach the
 * caller.
 */
using System;
using System.IO;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class ExportCalcHandler : RequestHandler
    {
        /// <summary>
        /// Result of the latest handled request, set either by the success path or by
        /// SetErrorResponseMessage. It is a field so that all catch blocks can share one setter,
        /// and it keeps its value between calls.
        /// </summary>
        private FcwResponseMessage responseMessage;

        public ExportCalcHandler(IFcwCalculations iFcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(iFcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            ExportCalcRequestMessage exportCalcRequestMessage = requestMessage as ExportCalcRequestMessage;
            // A failed 'as' cast yields null, which is how the handler recognises messages that
            // are not its own.
            if (exportCalcRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // ArgumentNullException is caught before its base ArgumentException, and
            // PathTooLongException and DirectoryNotFoundException before IOException, because C#
            // rejects a catch clause already covered by an earlier one.
            try
            {
                string dataset = FcwCalculations.ExportCalc();
                responseMessage = new ExportCalcResponseMessage(dataset);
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
