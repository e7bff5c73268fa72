/*
 * Handles backup-to-file requests as one link in a chain of DTM request handlers. Any other
 * request goes to Successor, and when no successor is set the method returns null. For a backup
 * request it serializes the request's BackupData as BackupParametersData to TargetFilePath and
 * reports the outcome as a BackupToFileResponse. A thrown exception becomes a failed response that
 * carries the exception text, and the exception is logged. A private helper logs each
 * configuration parameter with a readable value.
 */
using System.Collections.Generic;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct4.Dtm.Parameters;

namespace Welbetor.IA.Rcct4.Dtm.Handler.BackUpParameters
{
    /// <summary>
    /// Backup To File Request Handler
    /// </summary>
    public class BackupToFileRequestHandler : DtmRequestHandler
    {
        /// <summary>
        /// Process DTM Message
        /// </summary>
        /// <param name="requestMessage">Incoming Request Message</param>
        /// <returns>Response Message</returns>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            // Stays null when the request is not a backup request and there is no successor.
            AdvancedFunctionDtmResponseMessage responseMessage = null;
            if (!(requestMessage is BackupToFileRequest))
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else if (requestMessage is BackupToFileRequest)
            {
                try
                {
                    BackupToFileRequest backupRequest = requestMessage as BackupToFileRequest;
                    // The response is created as a success before the write, so a successful write
                    // needs no further change.
                    responseMessage = new BackupToFileResponse(true);
                    // A false return from the serializer is a failure without an exception, so
                    // only the success flag changes and no details are filled in.
                    if (!SerializationHelper.SerializeBackupData<BackupParametersData>(backupRequest.TargetFilePath, backupRequest.BackupData)) 
                    {
                        responseMessage = new BackupToFileResponse(false);
                    }
                }
                catch (System.Exception ex)
                {
                    responseMessage = new BackupToFileResponse(false);
                    (responseMessage as BackupToFileResponse).Details = ex.ToString();
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                }
            }

            return responseMessage;
        }

        /// <summary>
        /// Writes one log line per parameter, in list order; a null Value is logged as an empty
        /// string.
        /// </summary>
        private static void WriteToLogFile(List<RcctConfigParametersInfo> parameters)
        {
            foreach (RcctConfigParametersInfo rcctConfigParamInfo in parameters)
            {
                string valueDetails = string.Empty;
                if (rcctConfigParamInfo.Value != null)
                {
                    // Enumerated values are logged by their Label rather than by the object's
                    // ToString text, so an entry labelled Off is logged as Off.
                    if (rcctConfigParamInfo.Value is EnumEntryStub)
                    {
                        valueDetails = (rcctConfigParamInfo.Value as EnumEntryStub).Label;
                    }
                    else
                    {
                        valueDetails = rcctConfigParamInfo.Value.ToString();
                    }
                }

                string logMessage = string.Format("*** Adding to backup list: Parameter Item Name: {0} , Parameter DD: {1}, Value: {2}", rcctConfigParamInfo.ParameterItemName, rcctConfigParamInfo.DDVariableName, valueDetails);
                LoggerUtility.Log(logMessage, string.Empty);
            }
        }
    }
}
