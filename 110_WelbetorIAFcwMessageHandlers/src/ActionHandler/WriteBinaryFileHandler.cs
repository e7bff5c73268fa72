/*
 * Serves write-binary-file requests within the handler chain; other message types go to the
 * successor, or yield null at the end of the chain. For a matching message nothing is read from
 * the request: the calculations layer produces the file bytes itself, and they are wrapped in a
 * WriteBinaryFileResponseMessage. Argument, security, path, directory, I/O, access, not-supported
 * and index exceptions become an ErrorResponseMessage with the exception text, and other
 * exceptions reach the caller.
 */
using System;
using System.IO;
using Welbetor.IA.Fcw.Calculations.Interfaces;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Welbetor.IA.Fcw.MessageHandlers.FcwMessageHandler;

namespace Welbetor.IA.Fcw.MessageHandlers.ActionHandler
{
    public class WriteBinaryFileHandler : RequestHandler
    {
        #region Instance members

        /// <summary>
        /// Result of the latest call; every handled call overwrites it on both the success path and
        /// the caught-error path before returning it.
        /// </summary>
        private FcwResponseMessage responseMessage;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fcwCalculations">Reference to FcwCalculation</param>
        /// <param name="iFcwExternalMessageHandler">reference to FcwExternalMessageHandler</param>
        public WriteBinaryFileHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler)
            : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        /// <summary>
        /// To Process the WriteBinaryFileRequestMessage
        /// </summary>
        /// <param name="requestMessage">Fcw Request Message</param>
        /// <returns>Returns ErrorResponseMessage for error cases or returns WriteBinaryFileResponseMessage for success case</returns>
        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            // A null requestMessage also fails this cast, so it is forwarded down the chain like
            // any unmatched type.
            var writeBinaryFileRequestMessage = requestMessage as WriteBinaryFileRequestMessage;

            if (writeBinaryFileRequestMessage == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }

                return null;
            }

            // The order of the catches matters: ArgumentNullException sits before its base
            // ArgumentException, and PathTooLongException and DirectoryNotFoundException sit
            // before their base IOException, because C# rejects a clause made unreachable by an
            // earlier base-type clause.
            try
            {
                byte[] fileDataStream = FcwCalculations.WriteBinaryFile();
                responseMessage = new WriteBinaryFileResponseMessage(fileDataStream);
            }
            catch (ArgumentNullException ArgNullExc)
            {
                SetErrorResponseMessage(ArgNullExc.Message);
            }
            catch (ArgumentException ArgExp)
            {
                SetErrorResponseMessage(ArgExp.Message);
            }
            catch (System.Security.SecurityException SecExp)
            {
                SetErrorResponseMessage(SecExp.Message);
            }
            catch (PathTooLongException PathExp)
            {
                SetErrorResponseMessage(PathExp.Message);
            }
            catch (DirectoryNotFoundException DirExp)
            {
                SetErrorResponseMessage(DirExp.Message);
            }
            catch (IOException IOExp)
            {
                SetErrorResponseMessage(IOExp.Message);
            }
            catch (UnauthorizedAccessException UnAuthExp)
            {
                SetErrorResponseMessage(UnAuthExp.Message);
            }
            catch (NotSupportedException NotSuppExp)
            {
                SetErrorResponseMessage(NotSuppExp.Message);
            }
            catch (IndexOutOfRangeException IdxExp)
            {
                SetErrorResponseMessage(IdxExp.Message);
            }

            return responseMessage;
        }

        /// <summary>
        /// To create the Error Response Message
        /// </summary>
        /// <param name="message">Error message</param>
        private void SetErrorResponseMessage(string message)
        {
            responseMessage = new ErrorResponseMessage(message);
        }
    }
}
