/*
 * Backs up a device's configuration parameters. A backup request is read from the device in
 * batches, the values are turned into parameter records, and a success or failure response carries
 * them back; any other request is handed to the next handler in the chain. ProcessDtmMessage can
 * switch the device into service and factory modes, then calls DoBackupParameters, then switches
 * the modes off again. DoBackupParameters builds read requests with
 * createParametersReadRequestList, cuts them into batches with GetSplittedList, reads each batch
 * and converts the answers with processResponseData. Those last two share RequestsMapping, so
 * answers must be converted before the next request list is built.
 */
#region using Directives

using Fdt;
using ProgressInfo = Fdt.ProgressInfo;
using Fdt.Datatypes;
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.DataTypes;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Request;
using Welbetor.IA.Rcct.Dtm.Message.BackupRestore.Response;
using Welbetor.IA.Rcct.Dtm.Message.EventMessage;
using Welbetor.IA.Rcct.ResourceLibrary.Properties;
#endregion

namespace Welbetor.IA.Rcct4.Dtm.Handler.BackUpParameters
{
    /// <summary>
    /// Handles only BackupParametersRequest messages and passes any other message to Successor. The
    /// two mode flags decide whether the device is switched into service or factory mode around the
    /// backup.
    /// </summary>
    public class BackupParametersRequestHandler : DtmRequestHandler
    {
        #region Private Member Variables
        /// <summary>
        /// Each holds the handle of the most recent batch read. Every batch overwrites it, and
        /// EndRead is called on it at once, so no read is left pending between batches.
        /// </summary>
        private IAsyncResult userConfigAsyncResult;
        private IAsyncResult sensorConfigAsyncResult;
        /// <summary>
        /// Maps the invoke ID of each read request to the parameter it was built from, so a read
        /// answer can be matched back to its item ID, name and download order. Every call to
        /// createParametersReadRequestList rebuilds it.
        /// </summary>
        private Dictionary<Guid, RcctConfigParametersInfo> RequestsMapping;
        /// <summary>
        /// Factory mode is entered only if service mode succeeded or was not requested. If either
        /// flag is set, the modes are switched off after the backup.
        /// </summary>
        public bool NeedFactoryMode { get; set; }
        public bool NeedSerivceMode { get; set; }
        #endregion

        #region Public functions
        /// <summary>
        /// Returns null when the message is not a backup request and no successor exists. A backup
        /// request gets a BackupParametersResponse: true with data, or false when entering a mode
        /// fails, a device read reports an error, or any step throws.
        /// </summary>
        public override AdvancedFunctionDtmResponseMessage ProcessDtmMessage(AdvancedFunctionDtmRequestMessage requestMessage)
        {
            AdvancedFunctionDtmResponseMessage response = null;
            BackupParametersRequest backupRequest = requestMessage as BackupParametersRequest;

            if (backupRequest == null)
            {
                if (Successor != null)
                {
                    return Successor.ProcessDtmMessage(requestMessage);
                }
            }
            else if (backupRequest != null)
            {
                try
                {
                    // Reports 1% first so the UI shows activity before the first device read. The
                    // 100% report below is sent only on the normal path, not from the catch block.
                    updateProgress(new ProgressInfo() { PercentComplete = 1, Message = Resources.PROGRESS_MESSAGE_BACKUP }, null);
                    bool IsEnterSuccessful = true;
                    if (NeedSerivceMode)
                        IsEnterSuccessful = ServiceFactoryModeUtility.EnterServiceMode(this.Adaptor);
                    // The && short-circuits: if entering service mode failed, factory mode is not
                    // attempted and the backup is skipped with a failed response.
                    if (NeedFactoryMode)
                        IsEnterSuccessful = IsEnterSuccessful && ServiceFactoryModeUtility.EnterFactoryMode(this.Adaptor);
                    if (IsEnterSuccessful)
                    {
                        // DoBackupParameters does not use the null response passed in; on every
                        // path it returns a newly created response.
                        response = DoBackupParameters(requestMessage, response);
                    }
                    else
                        response = new BackupParametersResponse(false);
                    // This runs after a successful or a failed backup result; an exception thrown
                    // earlier goes to the catch block, which turns the modes off there instead.
                    if (NeedSerivceMode || NeedFactoryMode)
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctions(this.Adaptor);
                    updateProgress(new ProgressInfo(100), null);
                    return response;
                }
                catch (Exception err)
                {
                    response = new BackupParametersResponse(false);
                    // The exception is logged and swallowed, so the caller sees only the false
                    // response.
                    LoggerUtility.Log(err.Message, err.StackTrace);
                    if (NeedSerivceMode || NeedFactoryMode)
                    {
                        ServiceFactoryModeUtility.DisableServiceFactoryFunctionsAfterFailure(this.Adaptor);
                    }
                }
            }
            return response;
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Reads the parameters for the requested scope. The scope is Both, SensorParameters, or
        /// any other value, which means user parameters only. Each branch reads batch by batch. It
        /// returns a failed response if a batch carries an error or if fewer answers arrive than
        /// requests were sent.
        /// </summary>
        private AdvancedFunctionDtmResponseMessage DoBackupParameters(AdvancedFunctionDtmRequestMessage requestMessage, AdvancedFunctionDtmResponseMessage response)
        {
            List<RcctConfigParametersInfo> userConfigParams = null;
            List<RcctConfigParametersInfo> sensorConfigParams = null;
            bool hasException = false;
            if ((requestMessage as BackupParametersRequest).BackupScope == BackupScope.Both)
            {
                #region Get dd parameters for user config parameters
                userConfigParams = base.ConfigParameter.UserParameters.ToList();
                sensorConfigParams = base.ConfigParameter.SensorParameters.ToList();
                List<ReadResponseInfo> userConfigParamsDataResponse = new List<ReadResponseInfo>();
                List<ReadResponseInfo> sensorConfigParamsDataResponse = new List<ReadResponseInfo>();
                // This sensor list is built only to count sensor batches for totalSteps. Building
                // the user list next replaces RequestsMapping, so these sensor invoke IDs are no
                // longer mapped.
                var sensorParameters = this.createParametersReadRequestList(sensorConfigParams);
                var sensorParametersSplittedList = this.GetSplittedList(sensorParameters.ToList(), 10);
                var userParameters = this.createParametersReadRequestList(userConfigParams);
                // User parameters go in batches of 90 and sensor parameters in batches of 10.
                // Example: 180 user and 25 sensor parameters give 2 + 3 = 5 steps.
                var userParametersSplittedList = this.GetSplittedList(userParameters.ToList(), 90);
                double totalSteps = sensorParametersSplittedList.Count() + userParametersSplittedList.Count();
                double currentStep = 1;
                foreach (var userParameterList in userParametersSplittedList)
                {
                    // EndRead is called right after BeginRead, so each batch finishes on the
                    // device before the next one starts.
                    userConfigAsyncResult = this.Adaptor.DeviceDataAccess.BeginRead(userParameterList, null, null, null);
                    var userResponse = this.Adaptor.DeviceDataAccess.EndRead(userConfigAsyncResult).ToList();
                    List<ReadResponseInfo> userResponseList = userResponse.Cast<ReadResponseInfo>().ToList();
                    if (userResponseList != null && userResponseList.Count > 0)
                    {
                        userConfigParamsDataResponse.AddRange(userResponseList);
                    }
                    // Stops at the first batch whose answers carry an ErrorInfo; the check after
                    // the loop then turns this into a failed response.
                    hasException = userResponseList.Exists(t => t.ErrorInfo != null);
                    if (hasException)
                    {
                        break;
                    }
                    // In the 5-step example, the two user batches report 20% and 40%. A result
                    // that reaches 100 is lowered by one, so only ProcessDtmMessage reports
                    // completion.
                    var progressPercent = (currentStep / totalSteps) * 100;
                    if (progressPercent >= 100)
                    {
                        progressPercent = progressPercent - 1;
                    }
                    this.updateProgress(new ProgressInfo((int)progressPercent), null);
                    currentStep++;
                }
                // The count check also catches a device that returns fewer answers than requests.
                // Duplicate DD names were dropped when the list was built, so the count is
                // compared against the deduplicated list.
                if (hasException || userConfigParamsDataResponse.Count != userParameters.Count() || userConfigParamsDataResponse.Exists(t => t.ErrorInfo != null))
                {
                    return new BackupParametersResponse(false);
                }
                else
                {
                    // Converted now, while RequestsMapping still holds the user invoke IDs; the
                    // sensor list built below replaces the mapping.
                    userConfigParams = this.processResponseData(userConfigParamsDataResponse);
                }
                // get total steps current value
                var totalStepsCurrentValue = currentStep;

                // create sensor request
                var sensorParametersList = this.createParametersReadRequestList(sensorConfigParams);
                // The sensor requests are built again after the user answers were converted, so
                // RequestsMapping matches the invoke IDs sent in these sensor batches. Batching by
                // 10 repeats the batch count used for totalSteps.
                var sensorParametersListSplitted = this.GetSplittedList(sensorParametersList.ToList(), 10);
                foreach (var sensorParameterList in sensorParametersListSplitted)
                {
                    sensorConfigAsyncResult = this.Adaptor.DeviceDataAccess.BeginRead(sensorParameterList, null, null, null);
                    var sensorResponse = this.Adaptor.DeviceDataAccess.EndRead(sensorConfigAsyncResult).ToList();
                    var sensorResponseList = sensorResponse.Cast<ReadResponseInfo>().ToList();
                    if (sensorResponseList != null && sensorResponseList.Count > 0)
                    {
                        sensorConfigParamsDataResponse.AddRange(sensorResponseList);
                    }
                    hasException = sensorResponseList.Exists(t => t.ErrorInfo != null);
                    if (hasException)
                    {
                        break;
                    }
                    // Continues the step count where the user loop stopped. In the 5-step example,
                    // the sensor batches report 60%, 80% and then 99% instead of 100%.
                    var progressPercent = (totalStepsCurrentValue / totalSteps) * 100;
                    if (progressPercent >= 100)
                    {
                        progressPercent = progressPercent - 1;
                    }
                    this.updateProgress(new ProgressInfo((int)progressPercent), null);
                    totalStepsCurrentValue++;
                }
                    
                if (hasException || sensorConfigParamsDataResponse.Count != sensorParametersList.Count() || userConfigParamsDataResponse.Exists(t => t.ErrorInfo != null))
                {
                    return new BackupParametersResponse(false);
                }
                else
                {
                    sensorConfigParams = this.processResponseData(sensorConfigParamsDataResponse);
                }
                #endregion
            }
            else if ((requestMessage as BackupParametersRequest).BackupScope == BackupScope.SensorParameters)
            {
                // Sensor-only scope: the same batched read with size 10, with progress counted
                // over the sensor batches alone. userConfigParams stays null in the backup data.
                sensorConfigParams = base.ConfigParameter.SensorParameters.ToList();
                List<ReadResponseInfo> sensorConfigParamsDataResponse = new List<ReadResponseInfo>();
                var sensorParameters = this.createParametersReadRequestList(sensorConfigParams);
                var sensorParametersSplittedList = this.GetSplittedList(sensorParameters.ToList(), 10);
                double totalSteps = sensorParametersSplittedList.Count();
                double currentStep = 1;
                foreach (var sensorParameterList in sensorParametersSplittedList)
                {
                    sensorConfigAsyncResult = this.Adaptor.DeviceDataAccess.BeginRead(sensorParameterList, null, null, null);
                    var userResponse = this.Adaptor.DeviceDataAccess.EndRead(sensorConfigAsyncResult).ToList();
                    List<ReadResponseInfo> userResponseList = userResponse.Cast<ReadResponseInfo>().ToList();
                    if (userResponseList != null && userResponseList.Count > 0)
                    {
                        sensorConfigParamsDataResponse.AddRange(userResponseList);
                    }
                    hasException = userResponseList.Exists(t => t.ErrorInfo != null);
                    if (hasException)
                    {
                        break;
                    }
                    var progressPercent = (currentStep / totalSteps) * 100;
                    if (progressPercent >= 100)
                    {
                        progressPercent = progressPercent - 1;
                    }
                    this.updateProgress(new ProgressInfo((int)progressPercent), null);
                    currentStep++;
                }
                if (hasException || sensorConfigParamsDataResponse.Count != sensorParameters.Count() || sensorConfigParamsDataResponse.Exists(t => t.ErrorInfo != null))
                {
                    return new BackupParametersResponse(false);
                }
                else
                {
                    sensorConfigParams = this.processResponseData(sensorConfigParamsDataResponse);
                }
            }
            else
            {
                // Any scope other than Both and SensorParameters reads user parameters only, in
                // batches of 90, and leaves sensorConfigParams null.
                userConfigParams = base.ConfigParameter.UserParameters.ToList();
                List<ReadResponseInfo> userConfigParamsDataResponse = new List<ReadResponseInfo>();
                var userParameters = this.createParametersReadRequestList(userConfigParams);
                var userParametersSplittedList = this.GetSplittedList(userParameters.ToList(), 90);
                double totalSteps = userParametersSplittedList.Count();
                double currentStep = 1;
                foreach (var userParameterList in userParametersSplittedList)
                {
                    userConfigAsyncResult = this.Adaptor.DeviceDataAccess.BeginRead(userParameterList, null, null, null);
                    var userResponse = this.Adaptor.DeviceDataAccess.EndRead(userConfigAsyncResult).ToList();
                    List<ReadResponseInfo> userResponseList = userResponse.Cast<ReadResponseInfo>().ToList();
                    if (userResponseList != null && userResponseList.Count > 0)
                    {
                        userConfigParamsDataResponse.AddRange(userResponseList);
                    }
                    hasException = userResponseList.Exists(t => t.ErrorInfo != null);
                    if (hasException)
                    {
                        break;
                    }
                    var progressPercent = (currentStep / totalSteps) * 100;
                    if (progressPercent >= 100)
                    {
                        progressPercent = progressPercent - 1;
                    }
                    this.updateProgress(new ProgressInfo((int)progressPercent), null);
                    currentStep++;
                }
                if (hasException || userConfigParamsDataResponse.Count != userParameters.Count() || userConfigParamsDataResponse.Exists(t => t.ErrorInfo != null))
                {
                    return new BackupParametersResponse(false);
                }
                else
                {
                    userConfigParams = this.processResponseData(userConfigParamsDataResponse);
                }
            }

            // After the parameter reads, the sensor type is read in one extra request keyed by the
            // incoming message's InvokeId. It uses the DD variable name of the sensor parameter
            // found under SENSORTYPE.
            var requestList = new List<ReadRequestInfo>() {
                new ReadRequestInfo(requestMessage.InvokeId, new Parameter(base.ConfigParameter.GetSpecificSensorParameter(RcctConstantValues.SENSORTYPE).DDVariableName, ""))
            };

            var readResult = this.Adaptor.DeviceDataAccess.BeginRead(requestList, null, null, null);
            var responseDataInfos = this.Adaptor.DeviceDataAccess.EndRead(readResult).ToList();
            var readResponseDataInfos = responseDataInfos.Cast<ReadResponseInfo>().ToList();
            // An error here fails the whole backup, even when every parameter read succeeded.
            if (readResponseDataInfos.Exists(t => t.ErrorInfo != null))
            {
                return new BackupParametersResponse(false);
            }

            // If the device returns no value, the sensor type stays an empty string instead of
            // failing the backup.
            string sensorType = string.Empty;
            if (readResponseDataInfos.Count > 0 && readResponseDataInfos[0].DataValue != null)
            {
                sensorType = readResponseDataInfos[0].DataValue.Value.ToString();
            }

            // The backup is stamped with the local time at which it is built. One of the two lists
            // can be null, depending on the scope.
            BackupParametersData parameters = new BackupParametersData(userConfigParams, sensorConfigParams, DateTime.Now);
            parameters.SensorTypeMsCode = sensorType;
            response = new BackupParametersResponse(true);
            (response as BackupParametersResponse).BackupData = parameters;
            return response;
        }

        /// <summary>
        /// Copies the message and percentage into a progress event and raises it through the
        /// adaptor. Values are passed on as given, with no range check.
        /// </summary>
        private void updateProgress(ProgressInfo progInfo, object data)
        {
            ProgressUpdateEventMessage progressUpdateEventMessage = new ProgressUpdateEventMessage();
            progressUpdateEventMessage.Message = progInfo.Message;
            progressUpdateEventMessage.Percentage = progInfo.PercentComplete;
            Adaptor.SetUiFunctionEvent(progressUpdateEventMessage);
        }

        /// <summary>
        /// Cuts the list into consecutive chunks of at most splitSize, keeping the order. Example:
        /// 25 requests with size 10 give ranges of 10, 10 and 5 starting at 0, 10 and 20. An empty
        /// list gives no chunks, so the read loop does not run.
        /// </summary>
        private List<List<ReadRequestInfo>> GetSplittedList(List<ReadRequestInfo> requestList, int splitSize)
        {
            List<List<ReadRequestInfo>> result = new List<List<ReadRequestInfo>>();
            for (int i = 0; i < requestList.Count(); i += splitSize)
            {
                result.Add(requestList.GetRange(i, Math.Min(splitSize, requestList.Count() - i)));
            }
            return result;
        }

        /// <summary>
        /// Turns read answers into parameter records matched through RequestsMapping by transaction
        /// ID, so it must run before createParametersReadRequestList is called again. Answers with
        /// no DataValue are dropped, so the result can be shorter than the input.
        /// </summary>
        private List<RcctConfigParametersInfo> processResponseData(List<ReadResponseInfo> responseDataList)
        {
            List<RcctConfigParametersInfo> parameterResponseList = new List<RcctConfigParametersInfo>();
            foreach (var data in responseDataList)
            {
                if (data.DataValue != null)
                {
                    var dataType = data.DataValue.Datatype;
                    var configParameter = RequestsMapping.FirstOrDefault((a) => a.Key == ((TransactionResponseInfo)data).ID).Value;
                    var param = new RcctConfigParametersInfo(configParameter.ItemId, ((TransactionResponseInfo)data).Parameter.ID, configParameter.ParameterItemName, dataType, configParameter.DownloadOrder);

                    // A device enum value is copied into an EnumEntryStub that holds only its
                    // index and label; any other value is stored as returned.
                    if (data.DataValue.Value.GetType() == typeof(Fdt.Datatypes.EnumEntry))
                    {
                        EnumEntryStub enumEntry = new EnumEntryStub() { Index = (data.DataValue.Value as Fdt.Datatypes.EnumEntry).Index, Label = (data.DataValue.Value as Fdt.Datatypes.EnumEntry).Label };
                        param.Value = enumEntry;
                    }
                    else
                    {
                        param.Value = data.DataValue.Value;
                    }

                    // Maps visibility between the two enum types: Visible stays visible, and every
                    // other value becomes Hidden.
                    if (((TransactionResponseInfo)data).Parameter.Visibility == Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Visibility.Visible)
                    {
                        param.Visibility = Welbetor.IA.Rcct.Common.DataTypes.Visibility.Visible;
                    }
                    else
                    {
                        param.Visibility = Welbetor.IA.Rcct.Common.DataTypes.Visibility.Hidden;
                    }
                    parameterResponseList.Add(param);
                }
            }
            return parameterResponseList;
        }

        /// <summary>
        /// Builds one read request per distinct non-empty DD variable name and resets
        /// RequestsMapping to match it. Each request gets a fresh Guid as its invoke ID, which is
        /// the key processResponseData later looks up.
        /// </summary>
        private IEnumerable<ReadRequestInfo> createParametersReadRequestList(List<RcctConfigParametersInfo> parameters)
        {
            List<ReadRequestInfo> requestList = new List<ReadRequestInfo>();
            if (RequestsMapping != null)
            {
                RequestsMapping.Clear();
                RequestsMapping = null;
            }
            RequestsMapping = new Dictionary<Guid, RcctConfigParametersInfo>();
            foreach (var parameter in parameters)
            {
                if (!string.IsNullOrEmpty(parameter.DDVariableName))
                {
                    Guid invokeId = Guid.NewGuid();
                    ReadRequestInfo request = new ReadRequestInfo(invokeId, new Parameter(parameter.DDVariableName, ""));
                    // Only the first parameter with a given DD variable name is requested and
                    // mapped; later duplicates are skipped. For example, three parameters that
                    // share one name give a single request.
                    if (requestList.Find(a => a.Parameter.ID == parameter.DDVariableName) == null)
                    {
                        requestList.Add(request);
                        RequestsMapping.Add(invokeId, parameter);
                    }
                }
            }
            return requestList;
        }
        #endregion
    }
}
