/*
 * Sends parameter, device-identity, dataset and DTM-state requests through a UI data access agent,
 * and turns each asynchronous answer into a success flag passed to a caller's callback. Each
 * operation hands its requests to IUIDataAccessAgent.ProcessMessage with a lambda that looks only
 * at the first response. The lambda checks that response, mostly through a Handle...Response
 * method that tests IsSucceed or a state flag and copies returned values into a variable store,
 * then calls back. Static members reach shared state through FunctionContext.Instance, while
 * instance members use the VerificationFunctionContext given to the constructor. Parameter reads,
 * VF parameter reads and parameter writes are retried by re-running a whole attempt through
 * delegate BeginInvoke; the other operations make a single attempt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes.Messages;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using TraceLog = Welbetor.IA.VerificationTool.Datatypes.TraceLog;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Almost all members are static and share FunctionContext.Instance, so two instances differ
    /// only in the context used by DeviceVariables, ReadVFParameter and
    /// ReadDeviceInfoByIFunctionAdaptor.
    /// </summary>
    public class ReadWriteUtility
    {
        /// <summary>
        /// The context this utility was made for; the static members still go through FunctionContext.Instance.
        /// </summary>
        private VerificationFunctionContext functionContext;

        /// <summary>
        /// Only the instance members use the given context; the static API never reads this field.
        /// </summary>
        public ReadWriteUtility(VerificationFunctionContext functionContext)
        {
            this.functionContext = functionContext;
        }

        /// <summary>
        /// Read parameter responses are written into this store, and its data types drive how
        /// logged values are formatted; it is looked up again from FunctionContext.Instance on
        /// every access.
        /// </summary>
        public static VerificationToolVariables StandardVariables
        {
            get { return FunctionContext.Instance.Variables; }
        }

        /// <summary>
        /// LoadParameteFormDataset stores loaded values here, while parameter reads store into
        /// StandardVariables.
        /// </summary>
        public static VFDatasetVariables DatasetSaveVariables
        {
            get { return FunctionContext.Instance.DatasetSaveVariables; }
        }

        #region Read Parameter
        #region Create Request/Response

        /// <summary>
        /// Wraps one variable name in a single-entry ReadParameterRequestMessage.
        /// </summary>
        private static VerificationToolRequestMessage CreateReadParamRequest(string variablesName)
        {
            VerificationToolRequestMessage request = new ReadParameterRequestMessage()
            {
                Parameters = new List<string>() { variablesName }
            };

            return request;
        }

        /// <summary>
        /// Succeeds only when the response is a successful ReadParameterResponseMessage and
        /// StandardVariables accepts every returned value. The loop stops at the first rejected
        /// value, so earlier values stay stored and later ones are never applied. Example: with
        /// three values where the second is rejected, the first is set, the third is never tried,
        /// and the result is false. A successful response with an empty ParameterDatas gives false,
        /// because succeed starts false.
        /// </summary>
        private static bool HandleReadParamResponse(VerificationToolResponseMessage response)
        {
            var readParamResp = response as ReadParameterResponseMessage;
            var succeed = false;

            if ((readParamResp != null) && (readParamResp.IsSucceed))
            {
                foreach (var data in readParamResp.ParameterDatas)
                {
                    succeed = StandardVariables.SetVariablesValue(data);
                    if (!succeed)
                        break;
                }
            }
            else if ((readParamResp != null) && (readParamResp.ErrorInfo != null) && (readParamResp.ErrorInfo.ErrorType == Fdt.Dtm.DataAccess.DataAccessError.CommError))
            {
                UpdateReadCommunicationError(true);
            }

            return succeed;
        }

        private static void UpdateWriteCommunicationError(bool hasError)
        {
        }

        private static void UpdateReadCommunicationError(bool hasError)
        {
        }
        #endregion
        /// <summary>
        /// Sends one device type ID request and, on success, stores ID, type and revision in
        /// FunctionContext.Instance. There is no retry. The method returns true once the request is
        /// handed to the agent, and false if logging or sending throws.
        /// </summary>
        public static bool ReadDeviceTypeIDParameter(AdvanceFunctionRequestMessage request, Action<bool, string> OnReaded)
        {
            try
            {
                // The start trace uses fixed values: index 0, the name DeviceID, a "No value"
                // placeholder and that name's menu info.
                TraceLog.TraceLog.Instance.Write(string.Format("Start ReadDeviceTypeID : {0},   {1},   {2},   {3}", 0, "DeviceID", "No value", ParameterMenuTable.GetMenuInfo("DeviceID")));

                IUIDataAccessAgent dataAcessAgent = FunctionContext.Instance.UIDataAccessAgent;
                dataAcessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {
                        var succeed = false;
                        // Only the first response is examined; an empty list gives null from
                        // FirstOrDefault and so a false outcome.
                        var datasetSaveResp = responses.FirstOrDefault() as VerificationToolResponseMessage;
                        if (datasetSaveResp != null)
                            succeed = HandleReadDeviceIDResponse(datasetSaveResp);

                        TraceLog.TraceLog.Instance.Write(string.Format("End ReadDeviceTypeID : {0}", succeed));

                        if (OnReaded != null)
                        {
                            // BeginInvoke runs OnReaded on a thread-pool thread, so it may run off
                            // the caller's thread and after this lambda has returned.
                            OnReaded.BeginInvoke(succeed, string.Empty, null, null);
                        }
                    });
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// succeed is computed up front from the same test as the storing branch, so a false result
        /// never touches FunctionContext.
        /// </summary>
        private static bool HandleReadDeviceIDResponse(VerificationToolResponseMessage response)
        {
            var readFromDevice = response as ReadDeviceTypeIDResponseMessage;
            var succeed = (readFromDevice != null) && readFromDevice.IsSucceed;
            if ((readFromDevice != null) && (readFromDevice.IsSucceed))
            {
                FunctionContext.Instance.DeviceID = readFromDevice.DeviceID;
                // DeviceType is stored as the response's DeviceType combined with DeviceID by the
                // + operator, not as the bare type.
                FunctionContext.Instance.DeviceType = readFromDevice.DeviceType+ readFromDevice.DeviceID;
                FunctionContext.Instance.DeviceRev = readFromDevice.DeviceRev;

            }
            else if ((readFromDevice != null) && (readFromDevice.ErrorInfo != null) && (readFromDevice.ErrorInfo.ErrorType == Fdt.Dtm.DataAccess.DataAccessError.CommError))
            {
                UpdateReadCommunicationError(true);
            }

            return succeed;
        }
        /// <summary>
        /// Read the value from the device.
        /// </summary>
        public static bool ReadParameter(List<AdvanceFunctionRequestMessage> requests, Action<bool, string> OnReaded, int retryCount = 3)
        {
            // readAction is declared before it is assigned so the lambda can refer to itself when
            // it schedules a retry. All attempts share the captured retryCount. With the default
            // 3, a failure leaves 2 and retries, a second leaves 1 and retries, and a third
            // reports false, so there are at most three attempts. A retryCount of 1 or less gives
            // a single attempt.
            Action readAction = null;
            readAction = new Action(() =>
            {
                ReadParameterOnce(requests,
                    (r, e) =>
                    {
                        if (!r)
                        {
                            if (retryCount > 1)
                            {
                                retryCount--;
                                // The retry is started as a new asynchronous call instead of being
                                // called directly, so the current attempt's callback returns at
                                // once.
                                readAction.BeginInvoke(null, null);
                                return;
                            }

                            if (OnReaded != null)
                            {
                                // The final failure is reported only after all attempts;
                                // intermediate failures are never passed to OnReaded.
                                OnReaded.BeginInvoke(false, string.Empty, null, null);
                                return;
                            }
                            return;
                        }

                        if (OnReaded != null)
                        {
                            OnReaded.BeginInvoke(true, string.Empty, null, null);
                        }
                    }
                );
            });

            // Even the first attempt runs asynchronously, so this returns true before any request
            // is sent.
            readAction.BeginInvoke(null, null);
            return true;
        }

        /// <summary>
        /// One read attempt: it logs the requested names, sends the requests as one batch, and
        /// reports through OnReaded whether the first response's values were stored.
        /// </summary>
        private static bool ReadParameterOnce(List<AdvanceFunctionRequestMessage> requests, Action<bool, string> OnReaded)
        {
            try
            {
                try
                {
                    // Only the first request is logged, and only when it is a
                    // ReadParameterRequestMessage; a logging fault is swallowed so it cannot stop
                    // the send.
                    LogReadRequest(requests.FirstOrDefault() as ReadParameterRequestMessage);
                }
                catch { }

                IUIDataAccessAgent dataAcessAgent = FunctionContext.Instance.UIDataAccessAgent;
                dataAcessAgent.ProcessMessage(requests,
                    (responses) =>
                    {
                        var succeed = false;
                        var readParamResp = responses.FirstOrDefault() as VerificationToolResponseMessage;
                        if (readParamResp != null)
                        {
                            succeed = HandleReadParamResponse(readParamResp);
                            try
                            {
                                // Logging runs after the values are stored, so a logging fault
                                // cannot change succeed.
                                LogReadResponse(readParamResp as ReadParameterResponseMessage);
                            }
                            catch { }
                        }
                        else
                        {
                            succeed = false;
                        }

                        TraceLog.TraceLog.Instance.Write(string.Format("End ReadParameter : {0}", succeed));

                        if (OnReaded != null)
                        {
                            OnReaded.BeginInvoke(succeed, string.Empty, null, null);
                        }
                    }
                );
                return true;
            }
            catch
            {
            }
            return false;
        } 
        #endregion

        #region Read VF Parameter
        /// <summary>
        /// The device variables of the context this utility was made for; read VF parameter values
        /// are stored there.
        /// </summary>
        public IDeviceVariableManager DeviceVariables
        {
            get { return this.functionContext.DeviceVariables; }
        }

        /// <summary>
        /// Sends the read VF parameter requests through the data access agent of this utility's
        /// context and stores each returned value in DeviceVariables. Returning true only means the
        /// read was started; OnReaded gets the outcome (the string is always empty) after up to
        /// retryCount attempts.
        /// </summary>
        public bool ReadVFParameter(List<ReadVFParameterRequestMessage> requests, Action<bool, string> OnReaded, int retryCount = 3)
        {
            // Uses the same self-scheduling retry as ReadParameter, but r is passed straight on,
            // so one callback covers both success and exhausted retries. Example: with retryCount
            // 3, if attempts 1 and 2 fail and attempt 3 succeeds, OnReaded gets true once.
            Action readAction = null;
            readAction = new Action(() =>
            {
                ReadVFParameterOnce(requests,
                    (r, e) =>
                    {
                        if (!r && retryCount > 1)
                        {
                            retryCount--;
                            readAction.BeginInvoke(null, null);
                            return;
                        }

                        if (OnReaded != null)
                        {
                            OnReaded.BeginInvoke(r, string.Empty, null, null);
                        }
                    });
            });

            readAction.BeginInvoke(null, null);
            return true;
        }

        /// <summary>
        /// One read attempt; only the first response is looked at. A throw while sending counts as
        /// a failed attempt.
        /// </summary>
        private void ReadVFParameterOnce(List<ReadVFParameterRequestMessage> requests, Action<bool, string> OnReaded)
        {
            try
            {
                IUIDataAccessAgent dataAcessAgent = this.functionContext.UIDataAccessAgent;
                // The agent takes the base message type, so the typed list is cast element by
                // element into a new list.
                dataAcessAgent.ProcessMessage(requests.Cast<AdvanceFunctionRequestMessage>().ToList(),
                    (responses) =>
                    {
                        var succeed = false;
                        // A null or empty response list, or a first response of another type,
                        // leaves succeed false.
                        var readVFParamResp = (responses == null) ? null : responses.FirstOrDefault() as ReadVFParameterResponseMessage;
                        if ((readVFParamResp != null) && readVFParamResp.IsSucceed && (readVFParamResp.Responses != null))
                        {
                            foreach (var info in readVFParamResp.Responses)
                            {
                                // Values are applied in order and stop at the first id the manager
                                // rejects, leaving earlier values set. An empty Responses list
                                // leaves succeed false.
                                succeed = DeviceVariables.SetVariableValue(info.Id, info.Value);
                                if (!succeed)
                                    break;
                            }
                            // The decoded enumeration settings feed the typed properties of DeviceVariables.
                            if (succeed && (readVFParamResp.EnumVariables != null))
                            {
                                readVFParamResp.EnumVariables.ForEach(e => DeviceVariables.SetEnumValue(e.Id, e.Value));
                            }
                        }

                        TraceLog.TraceLog.Instance.Write(string.Format("End ReadVFParameter : {0}", succeed));
                        // This is a direct call, not BeginInvoke; the thread hop happens in
                        // ReadVFParameter's retry callback.
                        OnReaded(succeed, string.Empty);
                    });
            }
            catch
            {
                OnReaded(false, string.Empty);
            }
        }
        #endregion

        #region Read Device Info
        /// <summary>
        /// Asks the BL (through the function adaptor) for the device type info and stores it as the
        /// TypeInfo of this utility's context DeviceInfo. OnReaded gets whether a type info came
        /// back (the string is always empty); returning true only means the request was sent.
        /// </summary>
        public bool ReadDeviceInfoByIFunctionAdaptor(GetDeviceTypeInfoFromBLRequestMessage request, Action<bool, string> OnReaded)
        {
            try
            {
                // There is a single attempt with no retry, and OnReaded is called directly from
                // the agent's callback.
                this.functionContext.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {
                        var resp = (responses == null) ? null : responses.FirstOrDefault() as GetDeviceTypeInfoFromBLResponseMessage;
                        // A response without TypeInfo counts as a failure and leaves the existing
                        // DeviceInfo unchanged.
                        var succeed = (resp != null) && (resp.TypeInfo != null);
                        if (succeed)
                        {
                            // DeviceInfo is created on first use; when it already exists, its
                            // other fields stay as they are and only TypeInfo is replaced.
                            if (this.functionContext.DeviceInfo == null)
                            {
                                this.functionContext.DeviceInfo = new Welbetor.IA.Device.AdvFunc.Datatypes.DeviceInfo();
                            }
                            this.functionContext.DeviceInfo.TypeInfo = resp.TypeInfo;
                        }
                        OnReaded(succeed, string.Empty);
                    });
                return true;
            }
            catch
            {
            }
            return false;
        }
        #endregion

        #region Write Parameter
        #region Create Request/Response

        /// <summary>
        /// Writes several values in one request, keyed by variable name, with each entry becoming
        /// one ParameterData. The outcome arrives through onWrote after up to three attempts, and
        /// the return value is always true.
        /// </summary>
        public static bool WriteParameter(Dictionary<string, DataValue> values, Action<bool, string> onWrote)
        {
            return WriteParameter(CreateWriteParamRequest(values), onWrote);
        }

        /// <summary>
        /// The single-value form wraps the pair in a one-entry dictionary and follows the same
        /// path.
        /// </summary>
        public static bool WriteParameter(string variablesName, DataValue value, Action<bool, string> onWrote)
        {
            return WriteParameter(CreateWriteParamRequest(variablesName, value), onWrote);
        }

        private static WriteParameterRequestMessage CreateWriteParamRequest(string variablesName, DataValue value)
        {
            return CreateWriteParamRequest(new Dictionary<string, DataValue>() { { variablesName, value } });
        }

        /// <summary>
        /// Entries are added in dictionary enumeration order, each Parameter built from the key and
        /// string.Empty. An empty dictionary yields a request with an empty ParameterData list.
        /// </summary>
        private static WriteParameterRequestMessage CreateWriteParamRequest(Dictionary<string, DataValue> values)
        {
            WriteParameterRequestMessage request = new WriteParameterRequestMessage()
            {
                ParameterData = new List<ParameterData>()
            };

            foreach (var p in values)
            {
                request.ParameterData.Add(new ParameterData()
                { 
                    Parameter = new Parameter(p.Key, string.Empty),
                    Value = p.Value
                });
            }

            return request;
        }

        /// <summary>
        /// Writes a header, then one line per value: running index, parameter ID, the value
        /// formatted with the data type StandardVariables holds for that ID, and the menu info.
        /// Example: the second entry starts with "  1,".
        /// </summary>
        private static void LogWriteRequest(WriteParameterRequestMessage request)
        {
            if (request != null)
            {
                TraceLog.TraceLog.Instance.Write("Start Write Parameter : ");
                int i = 0;
                foreach (var para in request.ParameterData)
                {
                    TraceLog.TraceLog.Instance.Write(string.Format("  {0},  {1},   {2},   {3}", i++, para.Parameter.ID, ParameterConverter.ConverToValueString(para.Value, StandardVariables.GetVariablesDataType(para.Parameter.ID)), ParameterMenuTable.GetMenuInfo(para.Parameter.ID)));
                }
            }
        }

        /// <summary>
        /// Write success depends only on IsSucceed; unlike reads, nothing is stored locally.
        /// </summary>
        private static bool HandleWriteParamResponse(VerificationToolResponseMessage response)
        {
            var writeParamResp = response as WriteParameterResponseMessage;
            var succeed = false;

            if ((writeParamResp != null) && (writeParamResp.IsSucceed))
            {
                succeed = true;
            }
            else if ((writeParamResp != null) && (writeParamResp.ErrorInfo != null) && (writeParamResp.ErrorInfo.ErrorType == Fdt.Dtm.DataAccess.DataAccessError.CommError))
            {
                UpdateWriteCommunicationError(true);
            }

            return succeed;
        } 
        #endregion

        /// <summary>
        /// Retries the whole write with the same request object, using a shared captured
        /// retryCount; the default 3 gives at most three sends. onWrote runs through BeginInvoke
        /// only for the final outcome.
        /// </summary>
        private static bool WriteParameter(WriteParameterRequestMessage request, Action<bool, string> onWrote, int retryCount = 3)
        {
            Action writeAction = null;
            writeAction = new Action(() =>
            {
                WriteParameterOnce(request,
                    (r, e) =>
                    {
                        if (!r)
                        {
                            if (retryCount > 1)
                            {
                                retryCount--;
                                writeAction.BeginInvoke(null, null);
                                return;
                            }

                            if (onWrote != null)
                            {
                                onWrote.BeginInvoke(false, string.Empty, null, null);
                                return;
                            }
                            return;
                        }

                        if (onWrote != null)
                        {
                            onWrote.BeginInvoke(true, string.Empty, null, null);
                        }
                        return;
                    }
                );
            });


            writeAction.BeginInvoke(null, null);
            return true;
        }

        /// <summary>
        /// One write attempt. onWrote is invoked directly from the agent's callback, and the retry
        /// wrapper decides whether to send again.
        /// </summary>
        private static bool WriteParameterOnce(WriteParameterRequestMessage request, Action<bool, string> onWrote)
        {
            try
            {
                try
                {
                    // Logging is guarded so a formatting fault does not prevent the write.
                    LogWriteRequest(request);
                }
                catch { }

                IUIDataAccessAgent dataAcessAgent = FunctionContext.Instance.UIDataAccessAgent;
                dataAcessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {
                        var succeed = false;
                        var writeParamResp = responses.FirstOrDefault() as VerificationToolResponseMessage;
                        if (writeParamResp != null)
                        {
                            succeed = HandleWriteParamResponse(writeParamResp);
                        }
                        else
                        {
                            succeed = false;
                        }

                        TraceLog.TraceLog.Instance.Write(string.Format("End Write Parameter : {0}", succeed));

                        onWrote.Invoke(succeed, string.Empty);
                    }
                );
                return true;
            }
            catch
            {
            }
            return true;
        } 
        #endregion

        #region Save to Dataset
        /// <summary>
        /// Success needs only a SaveToDatasetResponseMessage with IsSucceed; nothing is copied into
        /// a variable store.
        /// </summary>
        private static bool HandleSaveToDatasetResponse(VerificationToolResponseMessage response)
        {
            var saveResp = response as SaveToDatasetResponseMessage;
            var succeed = false;

            if ((saveResp != null) && (saveResp.IsSucceed))
            {
                succeed = true;
            }

            return succeed;
        }

        /// <summary>
        /// Logs each returned symbol id next to the requested parameter of the same name and its
        /// formatted value. Symbols with no matching request parameter are skipped and do not
        /// advance the index. Example: for keys A, X, B where X was not requested, A logs as 0 and
        /// B as 1.
        /// </summary>
        private static void LogSaveToDataSetResponse(SaveToDatasetResponseMessage response, SaveToDatasetRequestMessage request)
        {
            if (response != null && request != null)
            {
                int i = 0;
                foreach (var symbol in response.SymbolIds)
                {
                    VerificationToolParameter para = request.Parameters.Find(t => t.ParameterName == symbol.Key);
                    if (para!=null)
                    {
                        try
                        {
                            // Each line is guarded so one value that fails to format does not stop
                            // the rest.
                            TraceLog.TraceLog.Instance.Write(string.Format("  {0},  {1},  ,{2},   {3}", i++, symbol.Key, symbol.Value, ParameterConverter.ConverToValueString(para.Value, StandardVariables.GetVariablesDataType(para.ParameterName))));
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the save requests once with no retry. Detail lines are logged only on success, and
        /// OnSaveToDataset is invoked directly from the agent's callback.
        /// </summary>
        public static bool SaveToDataset(List<AdvanceFunctionRequestMessage> requests, Action<bool, string> OnSaveToDataset)
        {
            try
            {
                try
                {
                    TraceLog.TraceLog.Instance.Write(string.Format("Start Save Dataset:"));
                }
                catch { }
                IUIDataAccessAgent dataAcessAgent = FunctionContext.Instance.UIDataAccessAgent;
                dataAcessAgent.ProcessMessage(requests,
                    (responses) =>
                    {
                        var succeed = false;
                        var datasetSaveResp = responses.FirstOrDefault() as VerificationToolResponseMessage;
                        if (datasetSaveResp != null)
                        {
                            succeed = HandleSaveToDatasetResponse(datasetSaveResp);
                            if (succeed)
                            {
                                // Symbol ids are matched only against the first request, so in a
                                // batch only that request's parameters can appear in the log.
                                LogSaveToDataSetResponse(datasetSaveResp as SaveToDatasetResponseMessage, requests.FirstOrDefault() as SaveToDatasetRequestMessage);
                            }
                            else
                            {
                                try {TraceLog.TraceLog.Instance.Write(string.Format("Save Dataset Failed."));}
                                catch { }

                            }
                        }
                        else
                        {
                            succeed = false;
                        }
                        try {TraceLog.TraceLog.Instance.Write(string.Format("End Save Dataset: {0}", succeed));}
                        catch { }
                        OnSaveToDataset.Invoke(succeed, string.Empty);
                    }
                );
                return true;
            }
            catch
            {
            }
            return false;
        } 
        #endregion

        #region Update DtmOnlineState
        /// <summary>
        /// Here success means the DTM reported online, so an offline answer is traced as a failure.
        /// </summary>
        private static bool HandleUpdateDtmOnlineStateResponse(VerificationToolResponseMessage response)
        {
            var resp = response as GetDtmOnlineStateResponseMessage;
            var succeed = false;

            if ((resp != null) && (resp.DtmIsOnline))
            {
                succeed = true;
            }
            return succeed;
        }

        /// <summary>
        /// Asks once for the DTM online state and passes the online flag, not succeed, to
        /// onUpdated. When a response is present the two values agree, so succeed only chooses
        /// which trace line is written.
        /// </summary>
        public static bool UpdateDtmOnlineState(GetDtmOnlineStateRequestMessage request, Action<bool, string> onUpdated)
        {
            try
            {
                try {TraceLog.TraceLog.Instance.Write(string.Format("Start UpdateDtmOnlineState:"));}
                catch { }
                IUIDataAccessAgent dataAcessAgent = FunctionContext.Instance.UIDataAccessAgent;
                dataAcessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {
                        var active = false;
                        var succeed = false;
                        var resp = responses.FirstOrDefault() as VerificationToolResponseMessage;
                        if (resp != null)
                        {
                            active = (((GetDtmOnlineStateResponseMessage)resp).DtmIsOnline == true);
                            succeed = HandleUpdateDtmOnlineStateResponse(resp);
                            if (succeed)
                            {
                                TraceLog.TraceLog.Instance.Write(string.Format("Updatae DTMOnlineStatus : {0},   {1},   {2},   {3}", 0, "DTMOnlineStatus", ((GetDtmOnlineStateResponseMessage)resp).DtmIsOnline.ToString(), string.Empty));
                            }
                            else
                            {
                                try {TraceLog.TraceLog.Instance.Write(string.Format("Updatae DTMOnlineStatus Failed."));}
                                catch { }

                            }
                        }
                        else
                        {
                            succeed = false;
                        }
                        try {TraceLog.TraceLog.Instance.Write(string.Format("End Updatae DTMOnlineStatus: {0}", succeed));}
                        catch { }
                        // A missing first response reports false, the same as offline.
                        onUpdated.Invoke(active, string.Empty);
                    }
                );
                return true;
            }
            catch
            {
            }
            return false;
        }
        #endregion

        #region  UpdateActivateState
        /// <summary>
        /// Success means the response reports IsActivated, so a not-activated answer is traced as a
        /// failure.
        /// </summary>
        private static bool HandleUpdateActivateStateResponse(VerificationToolResponseMessage response)
        {
            var resp = response as ActivateDtmResponseMessage;
            var succeed = false;

            if ((resp != null) && (resp.IsActivated))
            {
                succeed = true;
            }
            return succeed;
        }

        /// <summary>
        /// Mirrors UpdateDtmOnlineState for activation. onUpdated gets IsActivated from the first
        /// response, or false when there is none.
        /// </summary>
        public static bool UpdateActivateState(ActivateDtmRequestMessage request, Action<bool, string> onUpdated)
        {
            try
            {
                try {TraceLog.TraceLog.Instance.Write(string.Format("Start UpdateActivateState:"));}
                catch { }
                IUIDataAccessAgent dataAcessAgent = FunctionContext.Instance.UIDataAccessAgent;
                dataAcessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {
                        var active = false;
                        var succeed = false;
                        var resp = responses.FirstOrDefault() as VerificationToolResponseMessage;
                        if (resp != null)
                        {
                            active = (((ActivateDtmResponseMessage)resp).IsActivated == true);
                            succeed = HandleUpdateActivateStateResponse(resp);
                            if (succeed)
                            {
                                TraceLog.TraceLog.Instance.Write(string.Format("UpdateActivateState : {0},   {1},   {2},   {3}", 0, "ActivateState", ((ActivateDtmResponseMessage)resp).IsActivated.ToString(), string.Empty));

                            }
                            else
                            {
                                try {TraceLog.TraceLog.Instance.Write(string.Format("UpdateActivateState Failed."));}
                                catch { }

                            }
                        }
                        else
                        {
                            succeed = false;
                        }
                        try {TraceLog.TraceLog.Instance.Write(string.Format("End Updatae ActivateState: {0}", succeed));}
                        catch { }

                        onUpdated.Invoke(active, string.Empty);
                    }
                );
                return true;
            }
            catch
            {
            }
            return false;
        }
        #endregion

        #region Load from Dataset

        /// <summary>
        /// A null request is ignored, so callers can pass the result of an as-cast directly.
        /// </summary>
        private static void LogReadRequest(ReadParameterRequestMessage request)
        {
            if (request != null)
            {
                LogParameterNames("Start Read Parameter : ", request.Parameters);                
            }
        }

        /// <summary>
        /// Writes the title first, then one numbered line per name; for example, the first name
        /// logs as "  0,  DeviceID".
        /// </summary>
        private static void LogParameterNames(string title, List<string> names)
        {
            TraceLog.TraceLog.Instance.Write(title);
            int i = 0;
            foreach (var para in names)
            {
                TraceLog.TraceLog.Instance.Write(string.Format("  {0},  {1}", i++, para));
            }
        }

        /// <summary>
        /// Each read value is formatted with the data type StandardVariables holds for its name,
        /// followed by its menu info.
        /// </summary>
        private static void LogReadResponse(ReadParameterResponseMessage response)
        {
            if (response != null)
            {
                TraceLog.TraceLog.Instance.Write("Readed Parameter Value : ");
                int i = 0;
                foreach (var para in response.ParameterDatas)
                {
                    // IsPacedASCII is shared static state set before every conversion, true only
                    // for "Tag number", so the setting never carries over from the previous
                    // parameter. After the loop it keeps the last parameter's value.
                    if (para.ParameterName.Equals("Tag number"))
                    {
                        ParameterConverter.IsPacedASCII = true;
                    }
                    else
                    {
                        ParameterConverter.IsPacedASCII = false;
                    }
                    TraceLog.TraceLog.Instance.Write(string.Format("  {0},  {1},   {2},   {3} ", i++, para.ParameterName, ParameterConverter.ConverToValueString(para.Value,StandardVariables.GetVariablesDataType(para.ParameterName)) , ParameterMenuTable.GetMenuInfo(para.ParameterName)));
                }
            }
     
          }

        /// <summary>
        /// Uses the same per-parameter reset of IsPacedASCII as LogReadResponse. Values are
        /// formatted with StandardVariables' data types even though they are stored in
        /// DatasetSaveVariables.
        /// </summary>
        private static void LogLoadParameteFormDatasetResponse(LoadFromDatasetResponseMessage response)
        {
            if (response != null)
            {
                TraceLog.TraceLog.Instance.Write("[ +++ Load from DB Parameter Value +++ ] : ");
                int i = 0;
                foreach (var para in response.ParameterDatas)
                {
                    if (para.ParameterName.Equals("Tag number"))
                    {
                        ParameterConverter.IsPacedASCII = true;
                    }
                    else
                    {
                        ParameterConverter.IsPacedASCII = false;
                    }
                    TraceLog.TraceLog.Instance.Write(string.Format("  {0},  {1},   {2},   {3} ", i++, para.ParameterName, ParameterConverter.ConverToValueString(para.Value, StandardVariables.GetVariablesDataType(para.ParameterName)), ParameterMenuTable.GetMenuInfo(para.ParameterName)));
                }
            }
        }

        /// <summary>
        /// Sends the load requests once with no retry and stores the first response's values in
        /// DatasetSaveVariables. OnReaded is reported through BeginInvoke. A first response of any
        /// type other than LoadFromDatasetResponseMessage counts as failure.
        /// </summary>
        public static bool LoadParameteFormDataset(List<AdvanceFunctionRequestMessage> requests, Action<bool, string> OnReaded)
        {
            try
            {
                IUIDataAccessAgent dataAcessAgent = FunctionContext.Instance.UIDataAccessAgent;
                dataAcessAgent.ProcessMessage(requests,
                    (responses) =>
                    {
                        var succeed = false;
                        var loadParamFormDBResp = responses.FirstOrDefault() as LoadFromDatasetResponseMessage;
                        if (loadParamFormDBResp != null)
                        {
                            // Values are stored before logging, so a logging fault cannot change
                            // the result.
                            succeed = HandleLoadParamResponse(loadParamFormDBResp);
                            try
                            {
                                LogLoadParameteFormDatasetResponse(loadParamFormDBResp);
                            }
                            catch { }
                        }
                        else
                        {
                            succeed = false;
                        }

                        TraceLog.TraceLog.Instance.Write(string.Format("[ +++ End Load from DB Parameter Value +++ ] : {0}", succeed));

                        if (OnReaded != null)
                        {
                            OnReaded.BeginInvoke(succeed, string.Empty, null, null);
                        }
                    }
                );
                return true;
            }
            catch
            {
            }
            return false;
        }
        
        
        /// <summary>
        /// Follows the same stop-at-first-rejection rule as HandleReadParamResponse, but writes to
        /// DatasetSaveVariables and has no communication-error branch. An empty ParameterDatas
        /// gives false.
        /// </summary>
        private static bool HandleLoadParamResponse(VerificationToolResponseMessage response)
        {
            var loadParamResp = response as LoadFromDatasetResponseMessage;
            var succeed = false;

            if ((loadParamResp != null) && (loadParamResp.IsSucceed))
            {
                foreach (var data in loadParamResp.ParameterDatas)
                {
                    succeed = DatasetSaveVariables.SetVariablesValue(data);
                    if (!succeed)
                        break;
                }
            }

            return succeed;
        } 
        #endregion
    }
}
