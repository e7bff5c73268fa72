/*
 * Handles ExportUIRequestMessage by calling ExportUI on the calculations object and returning the
 * resulting string inside an ExportUIResponseMessage. Other request types pass to the successor,
 * or yield null if none is set. Argument, security, path, directory, I/O, access, not-supported
 * and index exceptions are turned into an ErrorResponseMessage holding the exception's message.
 * Any other exception propagates to the caller.
 */
using System;
using System.IO;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class ExportUIHandler : RequestHandler
    {
        /// <summary>
        /// Holds either the export response or the error response from the most recent matching
        /// request. Both outcomes are written through this field, and the value persists between
        /// calls.
        /// </summary>
        private FcwResponseMessage responseMessage;

        public ExportUIHandler(IFcwCalculations iFcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(iFcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            ExportUIRequestMessage exportUIRequestMessage = requestMessage as ExportUIRequestMessage;
            // The 'as' cast returns null for any other message type, which sends the request down
            // the chain unchanged.
            if (exportUIRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // The more specific exception types come before their base classes (ArgumentException,
            // IOException), as the compiler requires for catch order.
            try
            {
                string dataset = FcwCalculations.ExportUI();
                responseMessage = new ExportUIResponseMessage(dataset);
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
