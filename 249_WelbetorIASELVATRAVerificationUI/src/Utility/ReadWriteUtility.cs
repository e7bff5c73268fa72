/*
 * Sends verification parameter reads, writes, dataset saves and loads, and device-state queries to
 * the device through the context's UIDataAccessAgent, then turns each reply into updates of shared
 * state and a caller callback. Most operations follow one path: a Create* method builds the
 * request message, a public method starts it, a *Once method logs the request and hands it to
 * ProcessMessage, and a Handle* method judges the first reply. ReadVFParameter and the Write*
 * methods wrap that path in a self-rescheduling retry loop. The single-shot methods send exactly
 * once. Read and load replies are stored into the shared VariableManager before they are logged,
 * so the trace shows the stored values. Device info from a successful device-ID read lands on the
 * shared context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.IA.SELVATRA.Verification.UI.Model;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Device.AdvFunc.Datatypes.TraceLog;
using Welbetor.IA.Device.AdvFunc.Datatypes.Utility;
using Welbetor.IA.SELVATRA.Verification.Datatypes;
using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.SELVATRA.Verification.UI.Utility
{
    /// <summary>
    /// Instances hold no state of their own apart from the context. Every public operation returns
    /// at once, and its outcome arrives later through the callback passed in.
    /// </summary>
    public class ReadWriteUtility
    {
        /// <summary>
        /// Shared with the rest of the UI. It supplies the variable store, the dataset-save
        /// variables, the data access agent used for every request, and the DeviceInfo slot that a
        /// successful device-ID read overwrites.
        /// </summary>
        private VerificationFunctionContext functionContext;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="functionContext">VerificationFunctionContext for receiving the Verification parameter data and the request of reading and writing</param>
        public ReadWriteUtility(VerificationFunctionContext functionContext)
        {
            // The reference is kept as given. Every later property and request goes through this
            // object, so a null context only fails when the first operation touches it.
            this.functionContext = functionContext;
        }
        /// <summary>
        /// VerificationFunctionContext
        /// </summary>
        public VerificationFunctionContext FunctionContext
        {
            get
            {
                return functionContext;
            }
        }

        /// <summary>
        /// VF parameter data
        /// </summary>
        public VariableManager VFVariables
        {
            get
            {
                // The context is read again on each access rather than cached. Read and load
                // handlers write device values here, and the logging methods look variables up
                // here by id.
                return FunctionContext.Variables;
            }
        }

        /// <summary>
        /// VF parameter data used to save dataset to DB
        /// </summary>
        public VFDatasetVariables DatasetSaveVariables
        {
            get
            {
                // Passed through from the context for callers that build dataset-save requests. No
                // method here reads it.
                return FunctionContext.DatasetSaveVariables;
            }
        }

        #region Communication Error
        /// <summary>
        /// Update write communication error.
        /// </summary>
        /// <param name="hasError">Write communication error: true; write communication OK: false</param>
        private void UpdateWriteCommunicationError(bool hasError)
        {
        }

        /// <summary>
        /// Update read communication error.
        /// </summary>
        /// <param name="hasError">Read communication error: true; Read communication OK: false</param>
        private void UpdateReadCommunicationError(bool hasError)
        {
        }
        #endregion

        #region Read VF Parameters
        /// <summary>
        /// Create read VF parameter request message.
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <returns>Read VF parameter request message</returns>
        private AdvFuncRequestMessage CreateReadVFParamRequest(string variablesName)
        {
            // Wraps one variable name in a single-entry Parameters list, so the device is asked
            // for exactly that one parameter.
            return new ReadVFParameterRequestMessage
            {
                Parameters = new List<string>() { variablesName }
            };
        }

        /// <summary>
        /// Handler read VF parameter response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns></returns>
        private bool HandleReadVFParamResponse(AdvFuncResponseMessage response)
        {
            // Returns true only when the reply is a ReadVFParameterResponseMessage with IsSucceed
            // set and the entry loop ends on a successful store. A reply of another type, a failed
            // reply, or a successful reply with an empty Responses list all return false, and
            // ReadVFParameter treats false as a reason to retry.
            var readVFParamResponse = response as ReadVFParameterResponseMessage;
            // Starting at false is what makes an empty but successful Responses list count as a
            // failure.
            var noCommError = false;
            if (readVFParamResponse != null && readVFParamResponse.IsSucceed)
            {
                // Each entry is keyed by the variable id, and its value is stored into the shared
                // VariableManager in reply order.
                foreach (var info in readVFParamResponse.Responses)
                {
                    if (info.Value.Datatype == Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype.Enum)
                    {
                        noCommError = VFVariables.SetVariableValue(info.Id, info.Value);
                        noCommError = true;
                    }
                    else
                    {
                        noCommError = VFVariables.SetVariableValue(info.Id, info.Value);
                    }

                    // A failed store stops the loop. Entries after it are neither stored nor
                    // copied into the enum-typed properties, and the method returns false.
                    if (!noCommError)
                    {
                        break;
                    }

                    // When the reply carries enum-typed data, the matching typed property is also
                    // copied onto VFVariables for each stored id. The copy happens only after that
                    // id's value was accepted.
                    if (readVFParamResponse.IsHasEnmuType)
                    {
                        SetEnmuTypeParameterValue(info.Id, readVFParamResponse);
                    }
                }
            }
            else if (readVFParamResponse != null &&
                    readVFParamResponse.ErrorInfo != null &&
                    readVFParamResponse.ErrorInfo.Error == DataAccessError.CommunicationError)
            {
                // The communication-error path is taken only for a reply that did not succeed and
                // whose ErrorInfo says CommunicationError. Other failures, such as a different
                // error code or a null ErrorInfo, simply return false.
                UpdateReadCommunicationError(true);
            }

            return noCommError;
        }

        /// <summary>
        /// Log read request.
        /// </summary>
        /// <param name="request">request message</param>
        private void LogVFReadRequest(ReadVFParameterRequestMessage request)
        {
            // Only the request passed in is logged. ReadVFParameterOnce passes the first request
            // of its batch, so names in later requests do not appear in the trace.
            if (request != null)
            {
                LogVFParameterNames("Start to Read Parameters: ", request.Parameters);
            }
        }

        /// <summary>
        /// Log read id parameter names.
        /// </summary>
        /// <param name="title">str, the string of log title</param>
        /// <param name="names">ids, the id of parameter</param>
        private void LogVFParameterNames(string title, List<string> names)
        {
            VFTraceLog.Instance.Write(title);
            // Numbering starts at zero for each call. For names ["A", "B"], the lines "  0,  A"
            // and "  1,  B" follow the title line.
            var index = 0;
            foreach (var item in names)
            {
                VFTraceLog.Instance.Write(string.Format("  {0},  {1}", index++, item));
            }
        }

        /// <summary>
        /// Log read parameters value.
        /// </summary>
        /// <param name="response">response message</param>
        private void LogVFParameterReadResponse(ReadVFParameterResponseMessage response)
        {
            if (response != null)
            {
                // The logged values come from VFVariables, not from the reply itself. This is why
                // ReadVFParameterOnce calls this only after HandleReadVFParamResponse has stored
                // them. A variable that was never stored would show its previous value.
                VFTraceLog.Instance.Write("Read Parameter Value : ");
                var index = 0;
                foreach (var item in response.Responses)
                {
                    var variable = VFVariables.FindVariable(item.Id);
                    // This id holds a byte array, so it is formatted through
                    // ConvertToReleaseDateString. Every other id goes through ParameterConverter
                    // with a data size of zero.
                    if (item.Id == "Release date")
                        VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, variable.Name, this.ConvertToReleaseDateString(variable.Value)));
                    else
                        VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, variable.Name, ParameterConverter.ConverToValueString(variable.Value, variable.ValueType, 0, false)));
                }
            }
        }

        /// <summary>
        /// Convert to Relaease date.
        /// </summary>
        /// <param name="releaseDateByteArrayValue">ByteArray value for releaseDate which need to be converted</param>
        /// <returns></returns>
        private string ConvertToReleaseDateString(Welbetor.IA.Dtm.AdvanceFunction.DataTypes.DataValue releaseDateByteArrayValue)
        {
            // Returns an empty string when the value is null or is not a byte array. Otherwise it
            // returns the short date string, which follows the current culture's date format.
            if (releaseDateByteArrayValue.Value != null)
            {
                byte[] result = releaseDateByteArrayValue.Value as byte[];
                if (result != null)
                {
                    // The bytes are reversed before conversion, so the array as stored is in the
                    // opposite byte order from the one DateTimeUtility.ConvertToDate expects.
                    // Reverse and ToArray build a new array, and the stored value is left
                    // untouched.
                    return DateTimeUtility.ConvertToDate(result.Reverse().ToArray()).ToShortDateString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Read Vf parameter.
        /// </summary>
        /// <param name="requests">Read request messages</param>
        /// <param name="OnReaded">Callback in read operation finished</param>
        /// <returns></returns>
        public bool ReadVFParameter(List<ReadVFParameterRequestMessage> requests, Action<bool, List<ReadParameterResponseInfo>> OnReaded, int retryCount = 3)
        {
            // The lambda is declared as null first so that its body can refer to readAction and
            // start itself again on failure.
            Action readAction = null;
            readAction = () =>
            {
                // Each attempt sends the whole request list again. The attempt's callback receives
                // the success flag r and the reply entries e.
                ReadVFParameterOnce(requests, (r, e) =>
                {
                    if (!r)
                    {
                        // The retryCount captured here is shared by all attempts. With the default
                        // of 3, the first failure drops it to 2 and retries, the second drops it
                        // to 1 and retries, and the third failure finds 1 > 1 false and reports.
                        // That makes three attempts in all. A value of 1 or less allows only one
                        // attempt.
                        if (retryCount > 1)
                        {
                            retryCount--;
                            // The next attempt is started asynchronously on a thread-pool thread,
                            // and this callback returns at once. The outer OnReaded is not called
                            // until an attempt succeeds or the count runs out.
                            readAction.BeginInvoke(null, null);
                            return;
                        }
                        else if (OnReaded != null)
                        {
                            // On final failure the caller receives the entries from the last
                            // attempt only, which may be null.
                            OnReaded.BeginInvoke(false, e, null, null);
                        }
                    }
                    else
                    {
                        if (OnReaded != null)
                        {
                            OnReaded.BeginInvoke(true, e, null, null);
                        }
                    }

                });
            };

            // Even the first attempt runs asynchronously through delegate BeginInvoke, so no
            // request has been sent when this method returns.
            readAction.BeginInvoke(null, null);

            // The result is true on every path. It means only that the first attempt was queued,
            // and success or failure arrives through OnReaded.
            return true;
        }

        private bool ReadVFParameterOnce(List<ReadVFParameterRequestMessage> requests, Action<bool, List<ReadParameterResponseInfo>> OnReaded)
        {
            // The requests are copied into a new list of the base message type because a List of
            // the derived request type cannot be passed where a List of
            // AdvanceFunctionRequestMessage is expected.
            var advanceFunctionRequestMessages = new List<AdvanceFunctionRequestMessage>();
            foreach (var request in requests)
            {
                advanceFunctionRequestMessages.Add(request);
            }
            try
            {
                try
                {
                    // Logging failures are swallowed so that a trace problem cannot stop the
                    // request from being sent.
                    LogVFReadRequest(requests.FirstOrDefault());
                }
                catch { }
                // The agent takes the whole batch and calls the lambda with the replies.
                // Everything below runs whenever and wherever the agent invokes it.
                FunctionContext.UIDataAccessAgent.ProcessMessage(advanceFunctionRequestMessages, (responses) =>
                {
                    var noError = false;
                    if (responses != null)
                    {
                        // Only the first reply is examined. Replies to any further requests in the
                        // batch are ignored, both for storing values and for the callback.
                        var readVFParameterResponse = responses.FirstOrDefault() as ReadVFParameterResponseMessage;
                        if (readVFParameterResponse != null)
                        {
                            // Values are stored before the reply is logged, because the logger
                            // reads them back from VFVariables.
                            noError = HandleReadVFParamResponse(readVFParameterResponse);
                            try
                            {
                                LogVFParameterReadResponse(readVFParameterResponse);
                            }
                            catch { }
                        }
                        else
                        {
                            noError = false;
                        }
                        // The trace line records the final flag for this attempt, so a retried
                        // read writes one such line per attempt.
                        VFTraceLog.Instance.Write(string.Format("End Reading Parameters : {0}", noError));
                        if (OnReaded != null)
                        {
                            // Callers receive the raw reply entries when there are any, and null
                            // when the first reply has the wrong type or carries no list.
                            if (readVFParameterResponse != null && readVFParameterResponse.Responses != null)
                            {
                                OnReaded.BeginInvoke(noError, readVFParameterResponse.Responses, null, null);
                            }
                            else
                            {
                                OnReaded.BeginInvoke(noError, null, null, null);
                            }
                        }
                    }
                    else if (OnReaded != null)
                    {
                        // A null reply list from the agent is reported as a failure with no
                        // entries.
                        OnReaded.BeginInvoke(noError, null, null, null);
                    }
                });
                // Reached as soon as the agent has accepted the batch, before any reply. The read
                // result reaches the caller only through OnReaded.
                return true;
            }
            catch
            {
            }
            // False is returned only when ProcessMessage throws. In that case this method never
            // calls OnReaded.
            return false;
        }

        /// <summary>
        /// Set enum type paremeter value.
        /// </summary>
        /// <param name="parameterID">Parameter ID</param>
        /// <param name="response">response message</param>
        private void SetEnmuTypeParameterValue(string parameterID, ReadVFParameterResponseMessage response)
        {
            // Copies one enum-typed value from the reply onto the matching property of
            // VFVariables, chosen by exact, case-sensitive comparison of the parameter id. An id
            // that matches no branch changes nothing. Only one property is copied per call, so
            // HandleReadVFParamResponse calls this once per stored entry.
            if (parameterID == "Option built-in verification")
            {
                VFVariables.VerifcationOptType = response.VerifcationOptType;
            }
            else if (parameterID == "Option display")
            {
                VFVariables.DisplayInstallation = response.DisplayInstallation;
            }
            else if (parameterID == "Communication type")
            {
                VFVariables.OutAndCommType = response.OutAndCommType;
            }
            else if (parameterID == "Pulse/Status output mode")
            {
                VFVariables.PulseStatusSelect = response.PulseStatusSelect;
            }
            else if (parameterID == "Option analog input")
            {
                VFVariables.AnalogInputOpt = response.AnalogInputOpt;
            }
            else if (parameterID == "Model type")
            {
                VFVariables.IntegralRemoteType = response.IntegralRemoteType;
            }
            else if (parameterID == "Built-in verification status")
            {
                VFVariables.BuiltInVFProgress = response.BuiltInVFProgress;
            }
            else if (parameterID == "Built-in verification result")
            {
                VFVariables.BuiltInVFRslt = response.BuiltInVFRslt;
            }
            else if (parameterID == "Sensor circuit result")
            {
                VFVariables.SensorCircuitRslt = response.SensorCircuitRslt;
            }
            else if (parameterID == "Signal processing circuit result")
            {
                VFVariables.SignalProcessingCircuitRslt = response.SignalProcessingCircuitRslt;
            }
            else if (parameterID == "Calculation circuit result")
            {
                VFVariables.CalculationCircuitRslt = response.CalculationCircuitRslt;
            }
            else if (parameterID == "Alarm check result")
            {
                VFVariables.AlarmCheckRslt = response.AlarmCheckRslt;
            }
            else if (parameterID == "Alarm history check result")
            {
                VFVariables.AlarmHistoryCheckRslt = response.AlarmHistoryCheckRslt;
            }
            else if (parameterID == "Test exe")
            {
                VFVariables.ClearOutputTest = response.ClearOutputTest;
            }
            else if (parameterID == "Display test")
            {
                VFVariables.DisplayTest = response.DisplayTest;
            }
            else if (parameterID == "Status output test")
            {
                VFVariables.OutputStatus = response.OutputStatus;
            }
            else if (parameterID == "Built-in verification exe")
            {
                VFVariables.BuiltInVFExe = response.BuiltInVFExe;
            }
            else if (parameterID == "Nominal size")
            {
                VFVariables.NominalSize = response.NominalSize;
            }
            else if (parameterID == "Body type")
            {
                VFVariables.BodyType = response.BodyType;
            }
            else if (parameterID == "Sensor type")
            {
                VFVariables.SensorType = response.SensorType;
            }
            else if (parameterID == "K factor unit")
            {
                VFVariables.KFactorUnit = response.KFactorUnit;
            }
            else if (parameterID == "Write protect")
            {
                VFVariables.WriteProtectCode = response.WriteProtectCode;
            }
            else if (parameterID == "Current role")
            {
                VFVariables.UserRole = response.UserRole;
            }
        }
        #endregion

        #region Write Parameter
        /// <summary>
        /// Create write parameter request message.
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <param name="value">Value</param>
        /// <returns> Write parameter request message</returns>
        private WriteParameterRequestMessage CreateWriteParamRequest(
            string variablesName, DataValue value)
        {
            // Builds the same message as the dictionary overload, with a one-entry dictionary.
            return CreateWriteParamRequest(
                new Dictionary<string, DataValue>() { { variablesName, value } });
        }

        /// <summary>
        /// Create write parameter request message.
        /// </summary>
        /// <param name="values">Parameter values</param>
        /// <returns></returns>
        private WriteParameterRequestMessage CreateWriteParamRequest(
            Dictionary<string, DataValue> values)
        {
            // The request keeps the caller's dictionary itself, because the assignment copies the
            // reference. Changes the caller makes to that dictionary before the asynchronous send
            // runs will show up in what is logged and sent.
            var request = new WriteParameterRequestMessage();
            request.Parameters = new Dictionary<string, DataValue>();
            request.Parameters = values;
            return request;
        }

        /// <summary>
        /// Handler write parameter response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns></returns>
        private bool HandleWriteParamResponse(AdvFuncResponseMessage response)
        {
            // Only a WriteParameterResponseMessage with IsSucceed set returns true. Per-entry
            // errors are examined only when the overall write failed, and each entry marked
            // CommunicationError passes true to UpdateWriteCommunicationError. Two such entries
            // lead to two calls.
            var writeVFParamResponse = response as WriteParameterResponseMessage;
            var noCommError = false;
            if (writeVFParamResponse != null && writeVFParamResponse.IsSucceed)
            {
                noCommError = true;
            }
            else if (writeVFParamResponse != null &&
                        writeVFParamResponse.Reponses != null &&
                        writeVFParamResponse.Reponses.Count > 0)
            {
                foreach (var item in writeVFParamResponse.Reponses)
                {
                    if (item.ErrorInfo.Error == DataAccessError.CommunicationError)
                    {
                        UpdateWriteCommunicationError(true);
                    }
                }
            }

            return noCommError;
        }

        public bool WriteParameter(Dictionary<string, DataValue> values,
            Action<bool, List<WriteParameterResponseInfo>> onWrote)
        {
            // Public writes always use a budget of three attempts. The retry count cannot be
            // changed from outside.
            return this.WriteParameter(CreateWriteParamRequest(values), onWrote,3);
        }
        /// <summary>
        /// Write Parameter.
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <param name="value">Value</param>
        /// <returns></returns>
        public bool WriteParameter(string variablesName, DataValue value,
            Action<bool, List<WriteParameterResponseInfo>> onWrote)
        {
            // A single name and value are wrapped into a one-entry dictionary request before the
            // three-attempt write starts.
            return this.WriteParameter(CreateWriteParamRequest(variablesName, value), onWrote,3);
        }

        /// <summary>
        /// Log write request.
        /// </summary>
        /// <param name="request">write parameter request message</param>
        private void LogWriteRequest(WriteParameterRequestMessage request)
        {
            // Each entry is logged with the variable's display name and its value formatted with
            // the variable's type and DataSize. An id unknown to VFVariables makes FindVariable's
            // result unusable here, and the exception is caught in WriteParameterOnce.
            if (request != null)
            {
                VFTraceLog.Instance.Write("Start to Write Parameters: ");
                var index = 0;
                foreach (var item in request.Parameters)
                {
                    var variable = VFVariables.FindVariable(item.Key);
                    VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, variable.Name,
                        ParameterConverter.ConverToValueString(item.Value, variable.ValueType, (int)variable.DataSize, false)));
                }
            }
        }

        private bool WriteParameter(WriteParameterRequestMessage request,
            Action<bool, List<WriteParameterResponseInfo>> onWrote, int retryCount = 3)
        {
            Action writeAction = null;

            // This follows the same self-restarting pattern as ReadVFParameter. The captured
            // retryCount is shared across attempts, and with the default of 3 up to three sends
            // are made.
            writeAction = () =>
            {
                WriteParameterOnce(request, (r, e) =>
                {
                    if (!r)
                    {
                        if (retryCount > 1)
                        {
                            retryCount--;
                            // Unlike the read loop there is no return after the retry. The if/else
                            // chain already keeps onWrote from being called for an attempt that is
                            // being retried.
                            writeAction.BeginInvoke(null, null);
                        }
                        else if (onWrote != null)
                        {
                            // After the last failed attempt, the caller gets that attempt's
                            // per-entry responses. These can carry the individual error
                            // information.
                            onWrote.BeginInvoke(false, e, null, null);
                        }
                    }
                    else
                    {
                        if (onWrote != null)
                        {
                            onWrote.BeginInvoke(true, e, null, null);
                        }
                    }
                });
            };

            // The first send is queued asynchronously, so the method returns true before any
            // request leaves.
            writeAction.BeginInvoke(null, null);
            return true;
        }

        private bool WriteParameterOnce(WriteParameterRequestMessage request, Action<bool, List<WriteParameterResponseInfo>> onWrote)
        {
            // This method returns true on every path, including when ProcessMessage throws. The
            // caller learns the write outcome only through onWrote.
            var retVal = true;
            try
            {
                try
                {
                    LogWriteRequest(request);
                }
                catch { }
                // The single request is sent as a one-element batch. The lambda runs when the
                // agent delivers the replies.
                FunctionContext.UIDataAccessAgent.ProcessMessage(
                        new List<AdvanceFunctionRequestMessage>() { request },
                        (responses) =>
                        {
                            var noError = false;
                            // Only the first reply is considered, and a reply of any other type
                            // counts as a failed write.
                            var writeVFParameterResponse = responses.FirstOrDefault() as WriteParameterResponseMessage;
                            if (writeVFParameterResponse != null)
                            {
                                noError = HandleWriteParamResponse(writeVFParameterResponse);
                            }
                            else
                            {
                                noError = false;
                            }
                            // One trace line is written per attempt, so a write that fails three
                            // times logs three end lines.
                            VFTraceLog.Instance.Write(string.Format("End Writing Parameters : {0}", noError));
                            // The callback here is the retry lambda from WriteParameter. It is
                            // called directly, so the retry decision runs on the thread that
                            // delivered the reply.
                            if (writeVFParameterResponse != null && writeVFParameterResponse.Reponses != null)
                            {
                                onWrote(noError, writeVFParameterResponse.Reponses);
                            }
                            else
                            {
                                onWrote(noError, null);
                            }
                        });

                retVal = true;
            }
            catch
            {
            }

            return retVal;
        }
        #endregion

        #region Write Buint in VF
        /// <summary>
        /// Write Built-in VF
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <returns></returns>
        private WriteBuiltInVFRequestMessage CreateWriteBuintInVFRequest(string variablesName, EnumBuiltInVFExeType builtInVFExeType)
        {
            // The message carries only the variable name and the requested execution type. No
            // value dictionary is involved.
            return new WriteBuiltInVFRequestMessage
            {
                VariablesName = variablesName,
                BuiltInVFExeType = builtInVFExeType
            };
        }


        /// <summary>
        /// Handler write VF parameter response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns>whether response is successful</returns>
        private bool HandleWriteBuintInVFResponse(AdvFuncResponseMessage response)
        {
            // Success requires a WriteBuiltInVFResponseMessage with IsSucceed set and a non-null
            // Reponse. A failed reply leads to a call to UpdateWriteCommunicationError only when
            // its Reponse's ErrorInfo says CommunicationError.
            var writeBuitInVFParameterResponse = response as WriteBuiltInVFResponseMessage;
            var noCommError = false;

            if (writeBuitInVFParameterResponse != null &&
                    writeBuitInVFParameterResponse.IsSucceed &&
                    writeBuitInVFParameterResponse.Reponse != null)
            {
                noCommError = true;
            }
            else if (writeBuitInVFParameterResponse != null &&
                    writeBuitInVFParameterResponse.Reponse != null &&
                    writeBuitInVFParameterResponse.Reponse.ErrorInfo != null &&
                    writeBuitInVFParameterResponse.Reponse.ErrorInfo.Error == DataAccessError.CommunicationError)
            {
                UpdateWriteCommunicationError(true);
            }

            return noCommError;
        }

        /// <summary>
        /// Write Built-in VF parameter.
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <param name="OnWrote">Callback in write operation finished</param>
        /// <returns></returns>
        public bool WriteBuintInVF(string variablesName, EnumBuiltInVFExeType builtInVFExeType, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // Starts the three-attempt built-in verification write. The bool returned only says
            // that the first attempt was queued.
            return this.WriteBuintInVF(CreateWriteBuintInVFRequest(variablesName, builtInVFExeType), onWrote, 3);
        }

        /// <summary>
        /// Log write Built-in VF request.
        /// </summary>
        /// <param name="request">write Built-in request message</param>
        private void LogWriteBuintInVFRequest(WriteBuiltInVFRequestMessage request)
        {
            if (request != null)
            {
                VFTraceLog.Instance.Write("Start to Write Parameters: ");
                var index = 0;
                // The logged name is the fixed text "Built-in verification exe", not
                // request.VariablesName, followed by the execution type.
                VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, "Built-in verification exe", request.BuiltInVFExeType));
            }
        }
        /// <summary>
        /// Write VF parameter.
        /// </summary>
        /// <param name="request">request message</param>
        /// <param name="OnWrote">Callback in write operation finished</param>
        /// <returns></returns>
        private bool WriteBuintInVF(WriteBuiltInVFRequestMessage request, Action<bool, WriteParameterResponseInfo> onWrote, int retryCount = 3)
        {
            // This follows the same three-attempt self-restarting loop as WriteParameter. Here the
            // callback receives the single WriteParameterResponseInfo of the last attempt.
            Action writeAction = null;

            writeAction = () =>
            {
                WriteBuintInVFOnce(request, (r, e) =>
                {
                    if (!r)
                    {
                        if (retryCount > 1)
                        {
                            retryCount--;
                            writeAction.BeginInvoke(null, null);
                        }
                        else if (onWrote != null)
                        {
                            // On final failure the last attempt's response info is forwarded, so
                            // the caller can inspect its ErrorInfo.
                            onWrote.BeginInvoke(false, e, null, null);
                        }
                    }
                    else
                    {
                        if (onWrote != null)
                        {
                            onWrote.BeginInvoke(true, e, null, null);
                        }
                    }
                });
            };

            writeAction.BeginInvoke(null, null);
            return true;

        }

        private bool WriteBuintInVFOnce(WriteBuiltInVFRequestMessage request, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // As in WriteParameterOnce, the method returns true on every path. The outcome travels
            // only through onWrote.
            var retVal = true;
            try
            {
                try
                {
                    LogWriteBuintInVFRequest(request);
                }
                catch { }
                FunctionContext.UIDataAccessAgent.ProcessMessage(
                        new List<AdvanceFunctionRequestMessage>() { request },
                        (responses) =>
                        {
                            var noError = false;
                            // Only the first reply is examined. A missing reply or one of another
                            // type yields a false flag and a null response info.
                            var writeBuitInVFParameterResponse = responses.FirstOrDefault() as WriteBuiltInVFResponseMessage;
                            if (writeBuitInVFParameterResponse != null)
                            {
                                noError = HandleWriteBuintInVFResponse(writeBuitInVFParameterResponse);
                            }
                            else
                            {
                                noError = false;
                            }
                            VFTraceLog.Instance.Write(string.Format("End Writing Parameters : {0}", noError));
                            // The response info is passed on only when both the reply and its
                            // Reponse exist. Otherwise the retry loop receives null.
                            if (writeBuitInVFParameterResponse != null && writeBuitInVFParameterResponse.Reponse != null)
                            {
                                onWrote(noError, writeBuitInVFParameterResponse.Reponse);
                            }
                            else
                            {
                                onWrote(noError, null);
                            }
                        });

                retVal = true;
            }
            catch { }

            return retVal;
        }
        #endregion

        #region Write Open/Close
        /// <summary>
        /// Write Open/Close
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <returns></returns>
        private WriteOpenCloseRequestMessage CreateWriteOpenCloseRequest(string variablesName, EnumOpenCloseType openCloseType)
        {
            // Pairs the target variable name with the open or close choice the device should
            // apply.
            return new WriteOpenCloseRequestMessage
            {
                VariablesName = variablesName,
                OpenCloseType = openCloseType
            };
        }

        /// <summary>
        /// Write Open/Close parameter.
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <param name="OnWrote">Callback in write operation finished</param>
        /// <returns></returns>
        public bool WriteOpenClose(string variablesName, EnumOpenCloseType openCloseType, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // Uses a retry count of 3.
            return this.WriteOpenClose(CreateWriteOpenCloseRequest(variablesName, openCloseType), onWrote, 3);
        }

        /// <summary>
        /// Log write Open/Close request.
        /// </summary>
        /// <param name="request">write Open/Close request message</param>
        private void LogOpenCloseRequest(WriteOpenCloseRequestMessage request)
        {
            // One trace line shows the variable name and the requested open or close type.
            if (request != null)
            {
                VFTraceLog.Instance.Write("Start to Write Parameters: ");
                var index = 0;
                VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, request.VariablesName, request.OpenCloseType));
            }
        }

        /// <summary>
        /// Write VF parameter.
        /// </summary>
        /// <param name="request">request message</param>
        /// <param name="OnWrote">Callback in write operation finished</param>
        /// <returns></returns>
        private bool WriteOpenClose(WriteOpenCloseRequestMessage request, Action<bool, WriteParameterResponseInfo> onWrote, int retryCount = 3)
        {
            // The retry loop matches the other writes, with up to three attempts by default. The
            // response info e from the attempt is never forwarded.
            Action writeAction = null;

            writeAction = () =>
            {
                WriteOpenCloseOnce(request, (r, e) =>
                {
                    if (!r)
                    {
                        if (retryCount > 1)
                        {
                            retryCount--;
                            writeAction.BeginInvoke(null, null);
                        }
                        else if (onWrote != null)
                        {
                            // The final callbacks pass null instead of the attempt's response
                            // info, so callers of WriteOpenClose get only the success flag.
                            onWrote.BeginInvoke(false, null, null, null);
                        }
                    }
                    else
                    {
                        if (onWrote != null)
                        {
                            onWrote.BeginInvoke(true, null, null, null);
                        }
                    }
                });
            };

            writeAction.BeginInvoke(null, null);
            return true;
        }

        private bool WriteOpenCloseOnce(WriteOpenCloseRequestMessage request, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // The method returns true on every path. Failures surface only through the flag passed
            // to onWrote.
            var retVal = true;
            try
            {
                try
                {
                    LogOpenCloseRequest(request);
                }
                catch { }
                FunctionContext.UIDataAccessAgent.ProcessMessage(
                        new List<AdvanceFunctionRequestMessage>() { request },
                        (responses) =>
                        {
                            var noError = false;
                            // A reply of any other type is treated as a failed write and leads to
                            // a retry while attempts remain.
                            var writeOpenCloseParameterResponse = responses.FirstOrDefault() as WriteOpenCloseResponseMessage;
                            if (writeOpenCloseParameterResponse != null)
                            {
                                noError = HandleWriteOpenCloseResponse(writeOpenCloseParameterResponse);
                            }
                            else
                            {
                                noError = false;
                            }
                            VFTraceLog.Instance.Write(string.Format("End Writing Parameters: {0}", noError));

                            // A missing or wrong-typed response is passed on as null.
                            onWrote(noError, writeOpenCloseParameterResponse != null ? writeOpenCloseParameterResponse.Reponse : null);

                        });

                retVal = true;
            }
            catch { }

            return retVal;
        }

        /// <summary>
        /// HandleWriteOpenCloseResponse
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        private bool HandleWriteOpenCloseResponse(AdvFuncResponseMessage response)
        {

            // This applies the same success rule as the other single-response writes: the right
            // message type, IsSucceed set, and a non-null Reponse. A communication error is passed
            // on only when Reponse and its ErrorInfo both exist.
            var writeOpenCloseParameterResponse = response as WriteOpenCloseResponseMessage;
            var noCommError = false;

            if (writeOpenCloseParameterResponse != null &&
                    writeOpenCloseParameterResponse.IsSucceed &&
                    writeOpenCloseParameterResponse.Reponse != null)
            {
                noCommError = true;
            }
            else if (writeOpenCloseParameterResponse != null &&
                    writeOpenCloseParameterResponse.Reponse != null &&
                    writeOpenCloseParameterResponse.Reponse.ErrorInfo != null &&
                    writeOpenCloseParameterResponse.Reponse.ErrorInfo.Error == DataAccessError.CommunicationError)
            {
                UpdateWriteCommunicationError(true);
            }

            return noCommError;
        }

        #endregion

        #region Write ExecuteNoExecute
        /// <summary>
        /// Write ExecuteNoExecute
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <returns></returns>
        private WriteExecuteNoExecuteRequestMessage CreateWriteExecuteNoExecuteRequest(string variablesName, EnumExecuteNoExecuteType executeNoExecuteType)
        {
            // Pairs the target variable name with the execute or no-execute choice.
            return new WriteExecuteNoExecuteRequestMessage
            {
                VariablesName = variablesName,
                ExecuteNoExecuteType = executeNoExecuteType
            };
        }

        /// <summary>
        /// Write ExecuteNoExecute parameter.
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <param name="OnWrote">Callback in write operation finished</param>
        /// <returns></returns>
        public bool WriteExecuteNoExecute(string variablesName, EnumExecuteNoExecuteType executeNoExecuteType, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // Starts the three-attempt execute/no-execute write. The return value only confirms
            // that the first attempt was queued.
            return this.WriteExecuteNoExecute(CreateWriteExecuteNoExecuteRequest(variablesName, executeNoExecuteType), onWrote, 3);
        }

        /// <summary>
        /// Handler Write ExecuteNoExecute response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns>whether response is successful</returns>
        private bool HandleWriteExecuteNoExecuteResponse(AdvFuncResponseMessage response)
        {
            // True needs a WriteExecuteNoExecuteResponseMessage with IsSucceed set and a non-null
            // Reponse. A CommunicationError inside Reponse.ErrorInfo leads to a call to
            // UpdateWriteCommunicationError.
            var writeExecuteNoExecuteResponse = response as WriteExecuteNoExecuteResponseMessage;
            var noCommError = false;

            if (writeExecuteNoExecuteResponse != null &&
                    writeExecuteNoExecuteResponse.IsSucceed &&
                    writeExecuteNoExecuteResponse.Reponse != null)
            {
                noCommError = true;
            }
            else if (writeExecuteNoExecuteResponse != null &&
                    writeExecuteNoExecuteResponse.Reponse != null &&
                    writeExecuteNoExecuteResponse.Reponse.ErrorInfo != null &&
                    writeExecuteNoExecuteResponse.Reponse.ErrorInfo.Error == DataAccessError.CommunicationError)
            {
                UpdateWriteCommunicationError(true);
            }

            return noCommError;
        }

        /// <summary>
        /// Log parameter execute no execute request.
        /// </summary>
        /// <param name="request">parameter execute no execute request message</param>
        private void LogExecuteNoExecuteRequest(WriteExecuteNoExecuteRequestMessage request)
        {
            if (request != null)
            {
                VFTraceLog.Instance.Write("Start to Write Parameters: ");
                var index = 0;
                // One trace line shows the variable name and the requested execute type.
                VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, request.VariablesName, request.ExecuteNoExecuteType));
            }
        }
        /// <summary>
        /// Write parameter execute no execute.
        /// </summary>
        /// <param name="request">parameter execute no execute request message</param>
        /// <param name="OnWrote">Callback in write operation finished</param>
        /// <returns></returns>
        private bool WriteExecuteNoExecute(WriteExecuteNoExecuteRequestMessage request, Action<bool, WriteParameterResponseInfo> onWrote, int retryCount = 3)
        {
            // The retry pattern is the same as WriteOpenClose: up to three attempts by default,
            // and the per-attempt response info is dropped.
            Action writeAction = null;

            writeAction = () =>
            {
                WriteExecuteNoExecuteOnce(request, (r, e) =>
                {
                    if (!r)
                    {
                        if (retryCount > 1)
                        {
                            retryCount--;
                            writeAction.BeginInvoke(null, null);
                        }
                        else if (onWrote != null)
                        {
                            // Callers receive only false and null after the last failed attempt.
                            onWrote.BeginInvoke(false, null, null, null);
                        }
                    }
                    else
                    {
                        if (onWrote != null)
                        {
                            onWrote.BeginInvoke(true, null, null, null);
                        }
                    }
                });
            };

            writeAction.BeginInvoke(null, null);
            return true;
        }

        private bool WriteExecuteNoExecuteOnce(WriteExecuteNoExecuteRequestMessage request, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // The method returns true on every path. The real result is the flag given to onWrote.
            var retVal = true;
            try
            {
                try
                {
                    LogExecuteNoExecuteRequest(request);
                }
                catch { }
                FunctionContext.UIDataAccessAgent.ProcessMessage(
                        new List<AdvanceFunctionRequestMessage>() { request },
                        (responses) =>
                        {
                            var noError = false;
                            // Only the first reply counts, and a reply of another type means
                            // failure.
                            var writeExecuteNoExecuteResponse = responses.FirstOrDefault() as WriteExecuteNoExecuteResponseMessage;
                            if (writeExecuteNoExecuteResponse != null)
                            {
                                noError = HandleWriteExecuteNoExecuteResponse(writeExecuteNoExecuteResponse);
                            }
                            else
                            {
                                noError = false;
                            }
                            VFTraceLog.Instance.Write(string.Format("End Writing Parameters: {0}", noError));

                            // A missing response is passed on as null.
                            onWrote(noError, writeExecuteNoExecuteResponse != null ? writeExecuteNoExecuteResponse.Reponse : null);
                        });

                retVal = true;
            }
            catch { }

            return retVal;
        }
        #endregion

        #region Write DisplayTest
        /// <summary>
        /// Write DisplayTest
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <returns></returns>
        private WriteDisplayTestRequestMessage CreateWriteDisplayTestRequest(string variablesName, EnumDisplayTestType displayTestType)
        {
            // Pairs the target variable name with the display test type to send.
            return new WriteDisplayTestRequestMessage
            {
                VariablesName = variablesName,
                DisplayTestType = displayTestType
            };
        }

        /// <summary>
        /// Handler Write DisplayTest response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns>whether response is successful</returns>
        private bool HandleWriteDisplayTestResponse(AdvFuncResponseMessage response)
        {
            // The reply type used here is WritDisplayTestResponseMessage. The same type must be
            // used in WriteDisplayTestOnce for a reply to be recognised at all.
            var writeDisplayTestResponse = response as WritDisplayTestResponseMessage;
            var noCommError = false;

            // Success needs the right type, IsSucceed set and a non-null Reponse. A
            // CommunicationError in Reponse.ErrorInfo leads to a call to
            // UpdateWriteCommunicationError.
            if (writeDisplayTestResponse != null &&
                    writeDisplayTestResponse.IsSucceed &&
                    writeDisplayTestResponse.Reponse != null)
            {
                noCommError = true;
            }
            else if (writeDisplayTestResponse != null &&
                    writeDisplayTestResponse.Reponse != null &&
                    writeDisplayTestResponse.Reponse.ErrorInfo != null &&
                    writeDisplayTestResponse.Reponse.ErrorInfo.Error == DataAccessError.CommunicationError)
            {
                UpdateWriteCommunicationError(true);
            }

            return noCommError;
        }

        /// <summary>
        /// Write DisplayTest parameter.
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <param name="OnWrote">Callback in write operation finished</param>
        /// <returns></returns>
        public bool WriteDisplayTest(string variablesName, EnumDisplayTestType displayTestType, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // Starts the three-attempt display test write through the request-based method.
            return this.WriteDisplayTestByRequest(CreateWriteDisplayTestRequest(variablesName, displayTestType), onWrote,3);
        }

        /// <summary>
        /// Log DisplayTest request.
        /// </summary>
        /// <param name="request">DisplayTest request message</param>
        private void LogWriteDisplayTestRequest(WriteDisplayTestRequestMessage request)
        {
            if (request != null)
            {
                VFTraceLog.Instance.Write("Start to Write Parameters: ");
                var index = 0;
                // One trace line shows the variable name and the display test type.
                VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, request.VariablesName, request.DisplayTestType));
            }
        }

        /// <summary>
        /// WriteDisplayTestByRequest
        /// </summary>
        /// <param name="request"></param>
        /// <param name="OnWrote"></param>
        /// <param name="retryCount"></param>
        /// <returns></returns>
        private bool WriteDisplayTestByRequest(WriteDisplayTestRequestMessage request, Action<bool, WriteParameterResponseInfo> onWrote, int retryCount = 3)
        {
            // This uses the same self-restarting three-attempt loop as the other single-response
            // writes. The response info from the attempts is not passed on.
            Action writeAction = null;

            writeAction = () =>
            {
                WriteDisplayTestOnce(request, (r, e) =>
                {
                    if (!r)
                    {
                        if (retryCount > 1)
                        {
                            retryCount--;
                            writeAction.BeginInvoke(null, null);
                        }
                        else if (onWrote != null)
                        {
                            // After the last failure the caller sees false with a null response
                            // info.
                            onWrote.BeginInvoke(false, null, null, null);
                        }
                    }
                    else
                    {
                        if (onWrote != null)
                        {
                            onWrote.BeginInvoke(true, null, null, null);
                        }
                    }
                });
            };

            writeAction.BeginInvoke(null, null);
            return true;
        }

        /// <summary>
        /// WriteDisplayTestOnce
        /// </summary>
        /// <param name="request"></param>
        /// <param name="OnWrote"></param>
        /// <returns></returns>
        private bool WriteDisplayTestOnce(WriteDisplayTestRequestMessage request, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // The method returns true on every path. Failure is reported only through onWrote's
            // flag.
            var retVal = true;
            try
            {
                try
                {
                    LogWriteDisplayTestRequest(request);
                }
                catch { }
                FunctionContext.UIDataAccessAgent.ProcessMessage(
                        new List<AdvanceFunctionRequestMessage>() { request },
                        (responses) =>
                        {
                            var noError = false;
                            // The first reply must be a WritDisplayTestResponseMessage. Anything
                            // else counts as a failed write and may lead to a retry.
                            var writeDisplayTestResponse = responses.FirstOrDefault() as WritDisplayTestResponseMessage;
                            if (writeDisplayTestResponse != null)
                            {
                                noError = HandleWriteDisplayTestResponse(writeDisplayTestResponse);
                            }
                            else
                            {
                                noError = false;
                            }
                            VFTraceLog.Instance.Write(string.Format("End Writing Parameters: {0}", noError));

                            // A missing response is passed on as null.
                            onWrote(noError, writeDisplayTestResponse != null ? writeDisplayTestResponse.Reponse : null);
                        });

                retVal = true;
            }
            catch { }

            return retVal;
        }

        #endregion

        #region Write Built-in VF Swich
        /// <summary>
        /// Write Built-in VF Swich
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <returns></returns>
        private WriteBuiltInVFSwitchRequestMessage CreateWriteBuiltInVFSwitchRequest(string variablesName, EnumBuiltInVFSwitchType builtInVFSwitchType)
        {
            // Pairs the target variable name with the switch setting for built-in verification.
            return new WriteBuiltInVFSwitchRequestMessage
            {
                VariablesName = variablesName,
                BuiltInVFSwitchType = builtInVFSwitchType
            };
        }

        /// <summary>
        /// Handler Write Built-in VF Swich response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns>whether response is successful</returns>
        private bool HandleWriteBuiltInVFSwitchtResponse(AdvFuncResponseMessage response)
        {
            // Success needs a WriteBuiltInVFSwitchResponseMessage with IsSucceed set and a
            // non-null Reponse. A CommunicationError in its ErrorInfo leads to a call to
            // UpdateWriteCommunicationError.
            var writeBuiltInVFSwitchResponse = response as WriteBuiltInVFSwitchResponseMessage;
            var noCommError = false;

            if (writeBuiltInVFSwitchResponse != null &&
                    writeBuiltInVFSwitchResponse.IsSucceed &&
                    writeBuiltInVFSwitchResponse.Reponse != null)
            {
                noCommError = true;
            }
            else if (writeBuiltInVFSwitchResponse != null &&
                    writeBuiltInVFSwitchResponse.Reponse != null &&
                    writeBuiltInVFSwitchResponse.Reponse.ErrorInfo != null &&
                    writeBuiltInVFSwitchResponse.Reponse.ErrorInfo.Error == DataAccessError.CommunicationError)
            {
                UpdateWriteCommunicationError(true);
            }

            return noCommError;
        }
        /// <summary>
        /// WriteBuiltInVFSwitch
        /// </summary>
        /// <param name="variablesName"></param>
        /// <param name="builtInVFSwitchType"></param>
        /// <param name="onWrote"></param>
        /// <returns></returns>
        public bool WriteBuiltInVFSwitch(string variablesName, EnumBuiltInVFSwitchType builtInVFSwitchType, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // Starts the three-attempt switch write through the request-based method.
            return this.WriteBuiltInVFSwitchByRequest(CreateWriteBuiltInVFSwitchRequest(variablesName, builtInVFSwitchType), onWrote, 3);
        }

        /// <summary>
        /// Log WriteBuiltInVFSwitch request.
        /// </summary>
        /// <param name="request">Write Built-in VF Swich message</param>
        private void LogWriteBuiltInVFSwitchRequest(WriteBuiltInVFSwitchRequestMessage request)
        {
            if (request != null)
            {
                VFTraceLog.Instance.Write("Start to Write Parameters: ");
                var index = 0;
                // One trace line shows the variable name and the switch type.
                VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, request.VariablesName, request.BuiltInVFSwitchType));
            }
        }

        /// <summary>
        /// WriteBuiltInVFSwitchByRequest
        /// </summary>
        /// <param name="request"></param>
        /// <param name="OnWrote"></param>
        /// <param name="retryCount"></param>
        /// <returns></returns>
        private bool WriteBuiltInVFSwitchByRequest(WriteBuiltInVFSwitchRequestMessage request,
            Action<bool, WriteParameterResponseInfo> onWrote, int retryCount = 3)
        {
            // The retry logic matches the other single-response writes, with up to three attempts
            // when the default count is used.
            Action writeAction = null;

            writeAction = () =>
            {
                WriteBuiltInVFSwitchOnce(request, (r, e) =>
                {
                    if (!r)
                    {
                        if (retryCount > 1)
                        {
                            retryCount--;
                            writeAction.BeginInvoke(null, null);
                        }
                        else if (onWrote != null)
                        {
                            // The caller gets only the flag. The response info is replaced by null
                            // in both the success and the failure callback.
                            onWrote.BeginInvoke(false, null, null, null);
                        }
                    }
                    else
                    {
                        if (onWrote != null)
                        {
                            onWrote.BeginInvoke(true, null, null, null);
                        }
                    }
                });
            };

            writeAction.BeginInvoke(null, null);
            return true;
        }

        /// <summary>
        /// WriteBuiltInVFSwitchOnce
        /// </summary>
        /// <param name="request"></param>
        /// <param name="OnWrote"></param>
        /// <returns></returns>
        private bool WriteBuiltInVFSwitchOnce(WriteBuiltInVFSwitchRequestMessage request, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // The method returns true on every path. The outcome is carried only by the flag given
            // to onWrote.
            var retVal = true;
            try
            {
                try
                {
                    LogWriteBuiltInVFSwitchRequest(request);
                }
                catch { }
                FunctionContext.UIDataAccessAgent.ProcessMessage(
                        new List<AdvanceFunctionRequestMessage>() { request },
                        (responses) =>
                        {
                            var noError = false;
                            // Only the first reply is checked. A reply of another type produces a
                            // false flag and a null response info.
                            var writeBuiltInVFSwitchResponse = responses.FirstOrDefault() as WriteBuiltInVFSwitchResponseMessage;
                            if (writeBuiltInVFSwitchResponse != null)
                            {
                                noError = HandleWriteBuiltInVFSwitchtResponse(writeBuiltInVFSwitchResponse);
                            }
                            else
                            {
                                noError = false;
                            }
                            VFTraceLog.Instance.Write(string.Format("End Writing Parameters: {0}", noError));

                            // A missing response is passed on as null.
                            onWrote(noError, writeBuiltInVFSwitchResponse != null ? writeBuiltInVFSwitchResponse.Reponse : null);
                        });

                retVal = true;
            }
            catch { }

            return retVal;
        }
        #endregion

        #region Save Dataset
        /// <summary>
        /// Handler save dataset response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns></returns>
        private bool HandleSaveToDatasetResponse(AdvFuncResponseMessage response)
        {
            // Success depends only on the reply type and IsSucceed. The per-entry responses are
            // not examined.
            var saveResponse = response as SaveToDatasetResponseMessage;
            bool noCommError = false;
            if (saveResponse != null && saveResponse.IsSucceed)
            {
                noCommError = true;
            }

            return noCommError;
        }

        /// <summary>
        /// Log save dataset response.
        /// </summary>
        /// <param name="response">save dataset response message</param>
        /// <param name="request">save dataset request message</param>
        private void LogSaveToDataSetResponse(SaveToDatasetResponseMessage response, SaveToDatasetRequestMessage request)
        {
            // Only reply entries whose id appears in the given request's Parameters are logged.
            // The value shown is the variable's current value in VFVariables, not anything taken
            // from the reply.
            if (response != null && request != null && response.Responses != null)
            {
                var index = 0;
                foreach (var item in response.Responses)
                {
                    if (request.Parameters.ContainsKey(item.Id))
                    {
                        // Each entry has its own try, so an unknown id or a formatting failure
                        // skips that line only. The rest are still logged.
                        try
                        {
                            var variable = VFVariables.FindVariable(item.Id);
                            // For this id the fixed text "True" is logged in place of the stored
                            // value.
                            if (item.Id == "VF_Result")
                            {
                                VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, variable.Name, "True"));
                            }
                            else
                                VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, variable.Name, ParameterConverter.ConverToValueString(variable.Value, variable.ValueType, (int)variable.DataSize, false)));
                        }
                        catch { }
                    }
                }
            }
        }

        public bool SaveToDataset(List<SaveToDatasetRequestMessage> requests, Action<bool, List<SaveToDatasetResponseInfo>> OnSaveToDataset)
        {
            // The save is sent once with no retry. True means the batch was handed to the agent,
            // and false means ProcessMessage threw, in which case OnSaveToDataset is never called.
            try
            {
                try
                {
                    VFTraceLog.Instance.Write(string.Format("Start to Save Dataset:"));
                }
                catch { }
                // The requests are copied into a list of the base type that ProcessMessage
                // accepts, keeping their order.
                var advanceFunctionRequestMessages = new List<AdvanceFunctionRequestMessage>();
                foreach (var request in requests)
                {
                    advanceFunctionRequestMessages.Add(request);
                }
                FunctionContext.UIDataAccessAgent.ProcessMessage(advanceFunctionRequestMessages, (responses) =>
                {
                    var noError = false;
                    // Only the first reply is judged. Replies to any later requests in the batch
                    // do not affect the result.
                    var saveResponse = responses.FirstOrDefault() as SaveToDatasetResponseMessage;
                    if (saveResponse != null)
                    {
                        noError = HandleSaveToDatasetResponse(saveResponse);
                        if (noError)
                        {
                            // The saved values are logged only on success, and they are matched
                            // against the first request alone.
                            LogSaveToDataSetResponse(saveResponse, requests.FirstOrDefault());
                        }
                        else
                        {
                            try
                            {
                                VFTraceLog.Instance.Write(string.Format("Save Dataset Failed."));
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        noError = false;
                    }

                    try
                    {
                        VFTraceLog.Instance.Write(string.Format("End Saving Dataset: {0}", noError));
                    }
                    catch { }

                    // Called directly, without BeginInvoke; a missing response is passed on as
                    // null.
                    OnSaveToDataset(noError, saveResponse != null ? saveResponse.Responses : null);
                });
                return true;
            }
            catch { }
            return false;
        }

        #endregion

        /// <summary>
        /// Update Device config information
        /// </summary>
        /// <param name="request">Get config information request.</param>
        /// <param name="onLoaded">Action</param>
        /// <returns></returns>
        public bool LoadConfigInformation(GetConfigInformationRequestMessage request, Action<bool, ConfigFolderInfo> onLoaded)
        {
            // Requests device configuration once, without logging or retry. True means only that
            // the request was handed to the agent.
            try
            {
                FunctionContext.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {
                        // The configuration stays null, and the flag false, when the agent returns
                        // no replies or the first reply is not an AdvFuncResponseMessage.
                        ConfigFolderInfo config = null;
                        var noError = false;
                        if (responses != null)
                        {
                            var response = responses.FirstOrDefault() as AdvFuncResponseMessage;
                            if (response != null)
                            {
                                // The configuration is taken before the success check, so it is
                                // passed on even when IsSucceed is false. The flag tells the
                                // caller whether to rely on it.
                                config = (response as GetConfigInformationResponseMessage).Config;
                                noError = HandleGetConfigInformationResponse(response);
                            }
                            else
                            {
                                noError = false;
                            }
                        }

                        // The callback is invoked directly on the agent's reply thread, not
                        // through BeginInvoke.
                        onLoaded(noError, config);
                    });
                return true;
            }
            catch
            {

            }

            return false;
        }

        /// <summary>
        /// Handler get config information response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns></returns>
        private bool HandleGetConfigInformationResponse(AdvFuncResponseMessage response)
        {
            var getConfigInformationResponse = response as GetConfigInformationResponseMessage;
            bool noCommError = false;
            // True only for a GetConfigInformationResponseMessage with IsSucceed set.
            if (getConfigInformationResponse != null && getConfigInformationResponse.IsSucceed)
            {
                noCommError = true;
            }

            return noCommError;
        }

        /// <summary>
        /// Handler update DTM online state response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns>whether response is successful</returns>
        private bool HandleUpdateDtmOnlineStateResponse(AdvFuncResponseMessage response)
        {
            // Any reply of type GetOnlineStateResponseMessage counts as success. IsSucceed is not
            // consulted, so the online flag is accepted whatever its value.
            var getDTMOnlineStateResponse = response as GetOnlineStateResponseMessage;
            bool noCommError = false;

            if (getDTMOnlineStateResponse != null)
            {
                noCommError = true;
            }

            return noCommError;
        }
        /// <summary>
        /// Update Dtm Online State.
        /// </summary>
        /// <param name="onUpdated">Action</param>
        /// <returns></returns>
        public bool UpdateDtmOnlineState(GetOnlineStateRequestMessage request, Action<bool, bool, string> onUpdated)
        {
            // Queries the online state once, without retry. The return value reports only whether
            // the request reached the agent.
            try
            {
                try
                {
                    VFTraceLog.Instance.Write(string.Format("Start to Update DTM Online State:"));
                }
                catch { }
                FunctionContext.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {
                        // Both flags stay false when the agent returns null or the first reply is
                        // of another type. Callers therefore cannot tell "offline" from "query
                        // failed" by isOnline alone and must check the first flag.
                        var isOnline = false;
                        var noError = false;
                        if (responses != null)
                        {
                            var response = responses.FirstOrDefault() as AdvFuncResponseMessage;
                            if (response != null)
                            {
                                isOnline = (response as GetOnlineStateResponseMessage).IsOnline;

                                noError = HandleUpdateDtmOnlineStateResponse(response);
                                if (noError)
                                {
                                    // The trace line uses the fixed index "0" and the label
                                    // "DTMOnlineStatus", matching the layout of the parameter
                                    // trace lines.
                                    VFTraceLog.Instance.Write(string.Format("Update DTM Online State : {0},   {1},   {2}", "0", "DTMOnlineStatus",
                                        (response as GetOnlineStateResponseMessage).IsOnline.ToString()));
                                }
                                else
                                {
                                    try
                                    {
                                        VFTraceLog.Instance.Write(string.Format("Update DTM Online State Failed."));
                                    }
                                    catch { }
                                }
                            }
                            else
                            {
                                noError = false;
                            }
                            try
                            {
                                VFTraceLog.Instance.Write(string.Format("End Updating DTM Online State: {0}", noError));
                            }
                            catch { }
                        }

                        // The third argument is always an empty string, and the callback runs
                        // directly on the agent's reply thread.
                        onUpdated(noError, isOnline, string.Empty);
                    });
                return true;
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Handler update activate state response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns>whether response is successful</returns>
        private bool HandleUpdateActivateStateResponse(AdvFuncResponseMessage response)
        {
            // True only for an ActivateResponseMessage whose IsActivated is set, so a failed query
            // and a "not activated" answer both give false.
            var getDTMActivateStateResponse = response as ActivateResponseMessage;
            bool noCommError = false;

            if (getDTMActivateStateResponse != null && getDTMActivateStateResponse.IsActivated)
            {
                noCommError = true;
            }

            return noCommError;
        }
        /// <summary>
        /// Update Activate State.
        /// </summary>
        /// <param name="onUpdated">Action</param>
        /// <returns></returns>
        public bool UpdateActivateState(ActivateRequestMessage request, Action<bool, string> onUpdated)
        {
            // Queries the activation state once, without retry. False is returned only if
            // ProcessMessage throws.
            try
            {
                try
                {
                    VFTraceLog.Instance.Write(string.Format("Start to Update Activate State:"));
                }
                catch { }
                FunctionContext.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request },
                    (responses) =>
                    {
                        var isActivate = false;
                        var noError = false;
                        // The reply list is not checked for null here, unlike the online-state
                        // query.
                        var response = responses.FirstOrDefault() as AdvFuncResponseMessage;
                        if (response != null)
                        {
                            // A response that is not an ActivateResponseMessage counts as not
                            // activated.
                            noError = HandleUpdateActivateStateResponse(response);
                            // The activation state is the handler's result itself, so the callback
                            // cannot tell a communication failure from a device that is not
                            // activated.
                            isActivate = noError;
                            if (noError)
                            {
                                VFTraceLog.Instance.Write(string.Format("Update Activate State : {0},   {1},   {2}", "0", "ActivateState",
                                    (response as ActivateResponseMessage).IsActivated.ToString()));
                            }
                            else
                            {
                                try
                                {
                                    VFTraceLog.Instance.Write(string.Format("Update Activate State Failed."));
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            noError = false;
                        }
                        try
                        {
                            VFTraceLog.Instance.Write(string.Format("End Updating Activate State: {0}", noError));
                        }
                        catch { }
                        // Only the activation flag and an empty string reach the caller. The
                        // noError value is used for tracing alone.
                        onUpdated(isActivate, string.Empty);
                    });
                return true;
            }
            catch { }

            return false;
        }


        #region Load parameter from dataset
        /// <summary>
        /// Log load parameter from dataset response.
        /// </summary>
        /// <param name="response">load parameter from dataset response message</param>
        private void LogLoadParameteFormDatasetResponse(LoadFromDatasetResponseMessage response)
        {
            // Logs each reply entry that maps to a known variable, and silently skips ids that
            // VFVariables does not know.
            if (response != null)
            {
                VFTraceLog.Instance.Write("[ +++ Load from DB Parameter Value +++ ] : ");
                var index = 0;
                foreach (var item in response.Responses)
                {
                    var variable = VFVariables.FindVariable(item.Id);
                    if (variable != null)
                    {
                        // Enum variables are shown through GetEnmuTypeParameterValue, which reads
                        // from VFVariables. These lines are correct only because
                        // LoadParameteFormDataset logs after HandleLoadParamResponse has stored
                        // the values.
                        if (variable.ValueType == Welbetor.IA.Dtm.AdvanceFunction.DataTypes.Datatype.Enum)
                        {
                            VFTraceLog.Instance.Write(
                                string.Format("  {0},  {1},   {2}", index++,
                                item.Id, VFVariables.GetEnmuTypeParameterValue(item.Id)));
                        }
                        else if (item.Id == "VF_Result")
                        {
                            // For this id the fixed text "True" is logged in place of a value.
                            VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2}", index++, variable.Name, "True"));
                        }
                        else
                            VFTraceLog.Instance.Write(
                                    string.Format("  {0},  {1},   {2}", index++, item.Id,
                                        ParameterConverter.ConverToValueString(item.Value, variable.ValueType, (int)variable.DataSize, false)));
                    }
                }
            }
        }

        /// <summary>
        /// Load parameter from dataset.
        /// </summary>
        /// <param name="requests">Load request messages</param>
        /// <param name="OnReaded">Callback in load operation finished</param>
        /// <returns></returns>
        public bool LoadParameteFormDataset(List<LoadFromDatasetRequestMessage> requests, Action<bool, List<LoadFromDatasetResponseInfo>> OnReaded)
        {
            // Loads values from the dataset once, without retry. True means the batch was handed
            // to the agent, and false means ProcessMessage threw and OnReaded will not be called.
            try
            {
                var advanceFunctionRequestMessages = new List<AdvanceFunctionRequestMessage>();
                foreach (var request in requests)
                {
                    advanceFunctionRequestMessages.Add(request);
                }

                FunctionContext.UIDataAccessAgent.ProcessMessage(advanceFunctionRequestMessages, (responses) =>
                {
                    var noError = false;
                    if (responses != null)
                    {
                        // Only the first reply is examined. A reply of another type means failure
                        // with no entries passed on.
                        var readVFParameterResponse = responses.FirstOrDefault() as LoadFromDatasetResponseMessage;
                        if (readVFParameterResponse != null)
                        {
                            // Values are stored into VFVariables before logging, because the enum
                            // branch of the logger reads them back from there.
                            noError = HandleLoadParamResponse(readVFParameterResponse);
                            try
                            {
                                LogLoadParameteFormDatasetResponse(readVFParameterResponse);
                            }
                            catch { }
                        }
                        else
                        {
                            noError = false;
                        }


                        if (OnReaded != null)
                        {
                            if (readVFParameterResponse != null)
                            {
                                // The entries are passed on even when storing failed, so the
                                // caller can see what the dataset returned.
                                OnReaded.BeginInvoke(noError, readVFParameterResponse.Responses, null, null);
                            }
                            else
                            {
                                OnReaded.BeginInvoke(noError, null, null, null);
                            }
                        }
                    }
                    else
                    {
                        OnReaded.BeginInvoke(noError, null, null, null);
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
        /// Handler load parameter response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns></returns>
        private bool HandleLoadParamResponse(AdvFuncResponseMessage response)
        {
            // Returns true only when the reply succeeded and every entry was stored. The loop
            // stops at the first entry VFVariables rejects, so later entries keep their old
            // values.
            var readVFParamResponse = response as LoadFromDatasetResponseMessage;
            if (readVFParamResponse == null)
            {
                return false;
            }

            // A successful reply with no entries never enters the loop and therefore returns
            // false.
            bool loadSucceed = false;
            bool hasCommError = false;

            if (readVFParamResponse.IsSucceed)
            {
                foreach (var responseInfo in readVFParamResponse.Responses)
                {
                    loadSucceed = VFVariables.SetVariableValue(
                                    responseInfo.Id, responseInfo.Value);
                    if (!loadSucceed)
                    {
                        break;
                    }
                }
            }
            else
            {
                // For a failed reply, the entries are scanned for the first one marked
                // CommunicationError. Only that case leads to a call to
                // UpdateReadCommunicationError.
                loadSucceed = false;
                hasCommError = false;
                if (readVFParamResponse.Responses != null && readVFParamResponse.Responses.Count > 0)
                {
                    foreach (var item in readVFParamResponse.Responses)
                    {
                        if (item.ErrorInfo.Error == DataAccessError.CommunicationError)
                        {
                            hasCommError = true;
                            break;
                        }
                    }
                }
            }

            // A store failure during a successful reply leaves hasCommError false, so it is
            // reported only through the false result.
            if (!loadSucceed)
            {
                if (hasCommError)
                {
                    UpdateReadCommunicationError(true);
                }
            }

            return loadSucceed;
        }

        #endregion

        #region read device id parameters
        /// <summary>
        /// Handler read device ID response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns></returns>
        private bool HandleReadDeviceIDResponse(AdvFuncResponseMessage response)
        {
            var readVFParamResponse = response as GetDeviceInfoFromDeviceResponseMessage;
            var isSucceed = readVFParamResponse.IsSucceed;
            if (readVFParamResponse != null && readVFParamResponse.IsSucceed)
            {
                // A successful reply replaces the DeviceInfo held by the shared context, and other
                // users of the context see the new value.
                FunctionContext.DeviceInfo = readVFParamResponse.DeviceInfo;
                return isSucceed;
            }
            else if (readVFParamResponse != null && readVFParamResponse.ErrorInfo != null
                && readVFParamResponse.ErrorInfo.Error == DataAccessError.CommunicationError)
            {
                // A failed reply whose ErrorInfo says CommunicationError passes true to
                // UpdateReadCommunicationError. In every failure case the returned flag is the
                // reply's IsSucceed.
                UpdateReadCommunicationError(true);
            }
            return isSucceed;
        }

        /// <summary>
        /// Read Device Type ID parameters.
        /// </summary>
        /// <param name="request">Read request message</param>
        /// <param name="OnReaded">Callback in read operation finished</param>
        /// <returns></returns>
        public bool ReadDeviceTypeIDParameter(AdvanceFunctionRequestMessage request, Action<bool, ParameterAccessError> OnReaded)
        {
            // Reads the device identity once, without retry. The callback gets the success flag
            // and the reply's ErrorInfo so that the caller can inspect the failure.
            try
            {
                FunctionContext.UIDataAccessAgent.ProcessMessage(new List<AdvanceFunctionRequestMessage>() { request }, (responses) =>
                {
                    bool isSucceed = false;
                    // Only a first reply of type GetDeviceInfoFromDeviceResponseMessage is
                    // handled. Anything else leaves the flag false and passes null ErrorInfo.
                    var readVFParameterResponse = responses.FirstOrDefault() as GetDeviceInfoFromDeviceResponseMessage;
                    if (readVFParameterResponse != null)
                    {
                        isSucceed = HandleReadDeviceIDResponse(readVFParameterResponse);
                    }

                    VFTraceLog.Instance.Write(string.Format("End Reading Device Type ID : {0}", isSucceed));

                    if (OnReaded != null)
                    {
                        if (readVFParameterResponse != null)
                        {
                            OnReaded.BeginInvoke(isSucceed, readVFParameterResponse.ErrorInfo, null, null);
                        }
                        else
                        {
                            OnReaded.BeginInvoke(isSucceed, null, null, null);
                        }
                    }
                });
                return true;
            }
            catch
            {
            }
            return false;
        }

        #endregion

        #region Write Built-in VF Option
        /// <summary>
        /// Write Built-in VF Option
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <returns></returns>
        private WriteBuiltinVerificationOptionRequestMessage CreateWriteBuiltinVerificationOptionRequest(string variablesName, bool sensor_Circuit_Selected, bool signal_Processing_Circuit_Selected, bool calculation_Circuit_Selected, bool alarm_Check_Selected, bool alarm_History_Check_Selected)
        {
            // Packs the variable name and the five per-check selection flags into one message, so
            // one write sets all the built-in verification options together.
            return new WriteBuiltinVerificationOptionRequestMessage
            {
                VariablesName = variablesName,
                Sensor_Circuit_Selected = sensor_Circuit_Selected,
                Signal_Processing_Circuit_Selected = signal_Processing_Circuit_Selected,
                Calculation_Circuit_Selected = calculation_Circuit_Selected,
                Alarm_Check_Selected = alarm_Check_Selected,
                Alarm_History_Check_Selected = alarm_History_Check_Selected
            };
        }

        /// <summary>
        /// Handler Write Built-in VF Option response message.
        /// </summary>
        /// <param name="response">AdvFunc response message</param>
        /// <returns>whether response is successful</returns>
        private bool HandleWriteBuiltinVerificationOptionResponse(AdvFuncResponseMessage response)
        {
            var writeBuiltinVerificationOptionResponse = response as WriteBuiltinVerificationOptionResponseMessage;
            var noCommError = false;

            // Success needs the right reply type, IsSucceed set and a non-null Reponse. A
            // CommunicationError in Reponse.ErrorInfo leads to a call to
            // UpdateWriteCommunicationError.
            if (writeBuiltinVerificationOptionResponse != null &&
                    writeBuiltinVerificationOptionResponse.IsSucceed &&
                    writeBuiltinVerificationOptionResponse.Reponse != null)
            {
                noCommError = true;
            }
            else if (writeBuiltinVerificationOptionResponse != null &&
                    writeBuiltinVerificationOptionResponse.Reponse != null &&
                    writeBuiltinVerificationOptionResponse.Reponse.ErrorInfo != null &&
                    writeBuiltinVerificationOptionResponse.Reponse.ErrorInfo.Error == DataAccessError.CommunicationError)
            {
                UpdateWriteCommunicationError(true);
            }

            return noCommError;
        }

        /// <summary>
        /// Write Built-in VF Option parameter.
        /// </summary>
        /// <param name="variablesName">Variable name</param>
        /// <param name="OnWrote">Callback in write operation finished</param>
        /// <returns></returns>
        public bool WriteBuiltinVerificationOption(string variablesName, bool sensor_Circuit_Selected, bool signal_Processing_Circuit_Selected, bool calculation_Circuit_Selected, bool alarm_Check_Selected, bool alarm_History_Check_Selected, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // Starts the three-attempt option write with all five selection flags. The return
            // value only confirms that the first attempt was queued.
            return this.WriteBuiltinVerificationOptionByRequest(CreateWriteBuiltinVerificationOptionRequest(variablesName, sensor_Circuit_Selected, signal_Processing_Circuit_Selected, calculation_Circuit_Selected, alarm_Check_Selected, alarm_History_Check_Selected), onWrote, 3);
        }

        /// <summary>
        /// Log write Built-in VF Option request.
        /// </summary>
        /// <param name="request">write Built-in VF Option request message</param>
        private void LogWriteBuiltInVFSwitchRequest(WriteBuiltinVerificationOptionRequestMessage request)
        {
            // This method shares its name with the switch logger and is chosen by overload
            // resolution on the request type.
            if (request != null)
            {
                VFTraceLog.Instance.Write("Start to Write Parameters: ");
                var index = 0;
                // All five flags are written on one line after the variable name, in the same
                // order as the request's constructor arguments.
                VFTraceLog.Instance.Write(string.Format("  {0},  {1},   {2},  {3},  {4},  {5},  {6}", index++, request.VariablesName, request.Sensor_Circuit_Selected, request.Signal_Processing_Circuit_Selected, request.Calculation_Circuit_Selected, request.Alarm_Check_Selected, request.Alarm_History_Check_Selected));
            }
        }

        /// <summary>
        /// WriteBuiltinVerificationOptionByRequest
        /// </summary>
        /// <param name="request"></param>
        /// <param name="OnWrote"></param>
        /// <param name="retryCount"></param>
        /// <returns></returns>
        private bool WriteBuiltinVerificationOptionByRequest(WriteBuiltinVerificationOptionRequestMessage request,
            Action<bool, WriteParameterResponseInfo> onWrote, int retryCount = 3)
        {
            // The retry loop matches the other single-response writes, with up to three attempts
            // by default and the per-attempt response info dropped.
            Action writeAction = null;

            writeAction = () =>
            {
                WriteBuiltinVerificationOptionOnce(request, (r, e) =>
                {
                    if (!r)
                    {
                        if (retryCount > 1)
                        {
                            retryCount--;
                            writeAction.BeginInvoke(null, null);
                        }
                        else if (onWrote != null)
                        {
                            // The caller receives false and null once the attempts are used up.
                            onWrote.BeginInvoke(false, null, null, null);
                        }
                    }
                    else
                    {
                        if (onWrote != null)
                        {
                            onWrote.BeginInvoke(true, null, null, null);
                        }
                    }
                });
            };

            writeAction.BeginInvoke(null, null);
            return true;
        }

        /// <summary>
        /// WriteBuiltinVerificationOptionOnce
        /// </summary>
        /// <param name="request"></param>
        /// <param name="OnWrote"></param>
        /// <returns></returns>
        private bool WriteBuiltinVerificationOptionOnce(WriteBuiltinVerificationOptionRequestMessage request, Action<bool, WriteParameterResponseInfo> onWrote)
        {
            // The method returns true on every path. The outcome reaches the retry loop only
            // through onWrote.
            var retVal = true;
            try
            {
                try
                {
                    LogWriteBuiltInVFSwitchRequest(request);
                }
                catch { }
                FunctionContext.UIDataAccessAgent.ProcessMessage(
                        new List<AdvanceFunctionRequestMessage>() { request },
                        (responses) =>
                        {
                            var noError = false;
                            // Only the first reply is examined. A reply of another type is treated
                            // as a failed write and leads to a retry while attempts remain.
                            var writeBuiltinVerificationOptionResponse = responses.FirstOrDefault() as WriteBuiltinVerificationOptionResponseMessage;
                            if (writeBuiltinVerificationOptionResponse != null)
                            {
                                noError = HandleWriteBuiltinVerificationOptionResponse(writeBuiltinVerificationOptionResponse);
                            }
                            else
                            {
                                noError = false;
                            }
                            VFTraceLog.Instance.Write(string.Format("End Writing Parameters: {0}", noError));

                            // A missing response is passed on as null.
                            onWrote(noError, writeBuiltinVerificationOptionResponse != null ? writeBuiltinVerificationOptionResponse.Reponse : null);
                        });

                retVal = true;
            }
            catch { }

            return retVal;
        }
        #endregion

    }
}
