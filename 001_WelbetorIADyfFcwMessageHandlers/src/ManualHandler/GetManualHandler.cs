/*
 * Returns the FCW manual file as raw bytes in response to a GetManualFileRequestMessage, and
 * passes other request types to the successor handler. The file path comes from PathUtil, and the
 * file's existence is checked before it is read. A missing file and each of the caught read
 * failures yield a null response. That is the same result as an unhandled request at the end of
 * the chain.
 */
using System;
using System.IO;
using System.Security;
using Welbetor.IA.Dyf.Fcw.Calculations.Interfaces;
using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
using Welbetor.IA.Dyf.Fcw.Interfaces;
using Welbetor.IA.Dyf.Fcw.MessageHandlers.FcwMessageHandler;
using Welbetor.IA.Dyf.Fcw.Common.Utility;

namespace Welbetor.IA.Dyf.Fcw.MessageHandlers.ManualHandler
{
    public class GetManualHandler : RequestHandler
    {
        public GetManualHandler(IFcwCalculations fcwCalculations, IFcwExternalMessageHandler iFcwExternalMessageHandler) : base(fcwCalculations, iFcwExternalMessageHandler)
        {
        }

        public override FcwResponseMessage ProcessDtmMessage(FcwRequestMessage requestMessage)
        {
            GetManualFileRequestMessage manualFileMessage = requestMessage as GetManualFileRequestMessage;

            GetManualFileResponseMessage responseMessage = null;

            if (manualFileMessage == null)
            {
                return Successor != null ? Successor.ProcessDtmMessage(requestMessage) : null;
            }

            // The existence check and the read are separate calls, so the file can still vanish or
            // be locked in between; the catch blocks below cover that case.
            if (File.Exists(PathUtil.GetFcwManualPath()))
            {
                try
                {
                    // The whole file is loaded into memory at once and carried in the response.
                    byte[] data = File.ReadAllBytes(PathUtil.GetFcwManualPath());
                    responseMessage = new GetManualFileResponseMessage() { Data = data};
                }
                catch (ArgumentNullException)
                {
                    responseMessage = null;
                }
                catch (ArgumentException)
                {
                    responseMessage = null;
                }
                catch (PathTooLongException)
                {
                    responseMessage = null;
                }
                catch (DirectoryNotFoundException)
                {
                    responseMessage = null;
                }
                catch (FileNotFoundException)
                {
                    responseMessage = null;
                }
                catch (IOException)
                {
                    // Reached for I/O errors not matched by the more specific catches above. C#
                    // requires those to be listed before their base class IOException.
                    responseMessage = null;
                }
                catch (UnauthorizedAccessException)
                {
                    responseMessage = null;
                }
                catch (NotSupportedException)
                {
                    responseMessage = null;
                }
                catch (SecurityException)
                {
                    responseMessage = null;
                }
            }

            return responseMessage;
        }
    }
}
