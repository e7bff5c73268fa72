/*
 * Serves the version-2 write-binary-file request by asking the calculation object for the file
 * data and wrapping it in a response; other messages go to the successor. The listed argument,
 * security, I/O and index exceptions become an ErrorResponseMessage carrying the exception text,
 * while any other exception propagates to the caller. The response is built in an instance field
 * shared by ProcessDtmMessage and SetErrorResponseMessage.
 */
using System;
using System.IO;
using System.Security;
using Welbetor.IA.ExpandFcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.ExpandFcw.MessageHandlers.ActionHandler
{
    public class WriteBinaryFileHandler2 : RequestHandler
    {
        /// <summary>
        /// Holds the latest response across calls; each matching request overwrites it before it is
        /// returned.
        /// </summary>
        private FcwResponseMessage responseMessage;

        public WriteBinaryFileHandler2(IFcwCalculations iFcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(iFcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            if (!(requestMessage is WriteBinaryFileRequestMessage2))
            {
                return Successor?.ProcessDtmMessage(requestMessage);
            }

            // Catch order matters: ArgumentNullException must precede ArgumentException, and
            // PathTooLongException and DirectoryNotFoundException must precede IOException,
            // because C# rejects a catch clause made unreachable by an earlier base-type clause.
            try
            {
                var fileData = (FcwCalculations as IFcwCalculations2).WriteBinaryFile2();
                responseMessage = new WriteBinaryFileResponseMessage2(fileData);
            }
            catch (ArgumentNullException e)
            {
                SetErrorResponseMessage(e.Message);
            }
            catch (ArgumentException e)
            {
                SetErrorResponseMessage(e.Message);
            }
            catch (SecurityException e)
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

        /// <summary>
        /// Replaces the shared response field; ProcessDtmMessage then returns it, so the error text
        /// reaches the sender as the response.
        /// </summary>
        private void SetErrorResponseMessage(string message)
        {
            responseMessage = new ErrorResponseMessage(message);
        }
    }
}
