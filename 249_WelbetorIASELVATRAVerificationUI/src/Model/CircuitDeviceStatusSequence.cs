/*
 * Drives a device's built-in verification as chains of asynchronous steps. Each public method
 * builds an ActionSequence whose items read or write verification parameters through
 * ReadWriteUtility and hand back a success flag plus whether a communication error occurred. Write
 * chains (execute, interrupt, abort, stop, complete) begin with the base class's
 * WritePreOperations and report through ReadWriteSequenceSucceed or ReadWriteSequenceFailed.
 * Progress, mode and target reads each raise their own completion delegate. Values read are copied
 * out of ReadWriteUtility.VFVariables, final results go into the context's shared VFResult, and
 * ExcuteBuiltInVF stores the five selection flags before its option-write step reads them.
 */
namespace Welbetor.IA.SELVATRA.Verification.UI.Model
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
    using Welbetor.IA.Device.AdvFunc.UI.Model;
    using Welbetor.IA.Device.AdvFunc.Datatypes;
    using Welbetor.IA.SELVATRA.Verification.Datatypes.VFMessage;
    using Welbetor.IA.SELVATRA.Verification.Datatypes;
    using Welbetor.IA.SELVATRA.Verification.Resources;
    using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
    using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
    using Welbetor.IA.SELVATRA.Verification.UI.Utility;
    using Welbetor.IA.SELVATRA.Verification.UI.Model;

    /// <summary>
    /// Keeps per-run state between asynchronous steps: the selection flags written by the option
    /// step, the last mode, progress and target values read from the device, and the completion
    /// delegates that subscribers attach to.
    /// </summary>
    public class CircuitDeviceStatusSequence : CommonBaseSequence
    {
        /// <summary>
        /// Invoked with True after a progress read succeeds and with False when it fails. It is a
        /// public delegate field rather than an event, so callers can assign or clear it directly;
        /// the raise method skips it when it is null.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> ReadBuintInVFProgressSequenceCompleted;
        /// <summary>
        /// The five selection flags are set together by ExcuteBuiltInVF and read later, when the
        /// option-write step actually runs. They keep the values of the most recent execute call,
        /// and all are false before the first one.
        /// </summary>
        private bool sensorCircuitSelected = false;
        private bool signalProcessingCircuitSelected = false;
        private bool calculationCircuitSelected = false;
        private bool alarmCheckSelected = false;
        private bool alarmHistoryCheckSelected = false;
        /// <summary>
        /// Invoked with True or False when a mode read chain finishes; raised only through
        /// RaiseReadBuiltInVFModeSequenceCompleted.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> ReadBuiltInVFModeSequenceCompleted;
        /// <summary>
        /// Last progress value read from the device. It holds the enum's default until a progress
        /// read succeeds, and a failed read leaves the previous value in place.
        /// </summary>
        private EnumBuiltInVFProgressType builtInVFProgressValue;
        /// <summary>
        /// Starts as Execute, so BuiltInVFModeValue reports Execute until ReadBuiltInVFMode
        /// succeeds for the first time.
        /// </summary>
        private EnumBuiltInVFExeType builtInVFModeValue = EnumBuiltInVFExeType.BuiltInVFExe_Execute;
        /// <summary>
        /// Raw target byte from the last successful target read; it is 0 before any read succeeds
        /// and is left unchanged by a failed one.
        /// </summary>
        public byte builtinVerificationTarget;
        /// <summary>
        /// Invoked with True or False when the target read chain finishes.
        /// </summary>
        public EventHandler<SequenceCompletedEventArgs<SequenceResultType>> ReadBuiltinVerificationTargetSequenceCompleted;

        /// <summary>
        /// Names whose context values the dataset steps read and save. It starts empty, and an
        /// empty list makes GetParameterDatas return an empty dictionary.
        /// </summary>
        List<string> DatasetSaveBuintInVFParameters = new List<string>();

        public CircuitDeviceStatusSequence(VerificationFunctionContext functionContext)
            : base(functionContext)
        {
        }

        /// <summary>
        /// Fetched from the function context on every access rather than cached, so each step uses
        /// whatever utility the context holds at that moment.
        /// </summary>
        public ReadWriteUtility ReadWriteUtility
        {
            get
            {
                return FunctionContext.ReadWriteUtility;
            }
        }

        /// <summary>
        /// The null check means that raising with no subscriber attached does nothing.
        /// </summary>
        private void RaiseReadBuintInVFProgressSequenceCompleted(SequenceResultType result)
        {
            if (ReadBuintInVFProgressSequenceCompleted != null)
            {
                ReadBuintInVFProgressSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        /// <summary>
        /// The selections are stored in fields first because WriteSelectedVFOptionExecution reads
        /// the fields instead of taking parameters. The chain then runs the pre-operations, the
        /// target-option write and the Execute write, with the option write queued before the
        /// execute write.
        /// </summary>
        public void ExcuteBuiltInVF(bool sensor_Circuit_Selected, bool signal_Processing_Circuit_Selected, bool calculation_Circuit_Selected, bool alarm_Check_Selected, bool alarm_History_Check_Selected)
        {
            this.sensorCircuitSelected = sensor_Circuit_Selected;
            this.signalProcessingCircuitSelected = signal_Processing_Circuit_Selected;
            this.calculationCircuitSelected = calculation_Circuit_Selected;
            this.alarmCheckSelected = alarm_Check_Selected;
            this.alarmHistoryCheckSelected = alarm_History_Check_Selected;

            ActionSequence seq = new ActionSequence();
            seq.ActItems.AddRange(WritePreOperations);
            // Each step receives the sequence's callback and reports through it.
            // ReadWriteSequenceFailed is registered as the failure handler for both steps.
            seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = WriteSelectedVFOptionExecution, FailedAct = ReadWriteSequenceFailed });
            seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = WriteBuiltInVFExecution, FailedAct = ReadWriteSequenceFailed });
            seq.OnSuccessCompleted = ReadWriteSequenceSucceed;
            seq.Execute();
        }

        /// <summary>
        /// Queues the pre-operations followed by the Cancel write to the exe parameter.
        /// AbortBuiltInVF and VerifyingStopBuiltInVFMode queue exactly the same steps.
        /// </summary>
        public void InterruptBuiltInVF()
        {
            ActionSequence seq = new ActionSequence();
            seq.ActItems.AddRange(WritePreOperations);
            seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = WriteBuiltInVFInterrupt, FailedAct = ReadWriteSequenceFailed });
            seq.OnSuccessCompleted = ReadWriteSequenceSucceed;
            seq.Execute();
        }

        /// <summary>
        /// Uses the same chain as InterruptBuiltInVF: the pre-operations, then the Cancel write,
        /// reported through the shared read/write completion.
        /// </summary>
        public void AbortBuiltInVF()
        {
            ActionSequence seq = new ActionSequence();
            seq.ActItems.AddRange(WritePreOperations);
            seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = WriteBuiltInVFInterrupt, FailedAct = ReadWriteSequenceFailed });
            seq.OnSuccessCompleted = ReadWriteSequenceSucceed;
            seq.Execute();
        }

        /// <summary>
        /// A single-step read of the progress parameter with no pre-operations. The read callback
        /// stores BuiltInVFProgressValue before it reports to the sequence, so handlers of
        /// ReadBuintInVFProgressSequenceCompleted can read the new value.
        /// </summary>
        public void CheckBuiltInVFProgress()
        {
            ActionSequence seq = new ActionSequence
            {
                ActItems = 
                { 
                    new ActionSequenceItem(){ExecuteAct=ReadBuiltInVFProgress, FailedAct = ReadBuintInVFProgressSequenceFailed}
                },
                OnSuccessCompleted = ReadBuintInVFProgressSequenceSucceed,
            };
            seq.Execute();
        }

        /// <summary>
        /// A single-step read of the exe parameter. On success, BuiltInVFModeValue is updated
        /// before the sequence is told; on failure it keeps its previous value and subscribers
        /// receive False.
        /// </summary>
        public void CheckBuiltInVFMode()
        {
            ActionSequence seq = new ActionSequence
            {
                ActItems = 
                { 
                    new ActionSequenceItem(){ExecuteAct=ReadBuiltInVFMode, FailedAct = ReadBuiltInVFModeSequenceFailed}
                },
                OnSuccessCompleted = ReadBuiltInVFModeSequenceSucceed,
            };
            seq.Execute();
        }

        /// <summary>
        /// Notifies mode-read subscribers and is skipped when none are attached.
        /// </summary>
        private void RaiseReadBuiltInVFModeSequenceCompleted(SequenceResultType result)
        {
            if (ReadBuiltInVFModeSequenceCompleted != null)
            {
                ReadBuiltInVFModeSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        /// <summary>
        /// Runs only after the single read step reports success.
        /// </summary>
        private void ReadBuiltInVFModeSequenceSucceed()
        {
            RaiseReadBuiltInVFModeSequenceCompleted(SequenceResultType.True);
        }

        /// <summary>
        /// The failure arguments, including the communication-error flag, are dropped, so
        /// subscribers only learn False.
        /// </summary>
        private void ReadBuiltInVFModeSequenceFailed(ExecuteActionCallbackArgs failedAct)
        {
            RaiseReadBuiltInVFModeSequenceCompleted(SequenceResultType.False);
        }

        /// <summary>
        /// The finishing chain runs the pre-operations, writes LatestResult to the select
        /// parameter, and then reads the six result parameters. Because the switch write comes
        /// first, the result read happens only after it succeeds. A successful read fills VFResult
        /// before the shared read/write completion reports True.
        /// </summary>
        public void CompleteBuiltInVF()
        {
            ActionSequence seq = new ActionSequence();
            seq.ActItems.AddRange(WritePreOperations);
            seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = WriteBuiltInVFSwitch, FailedAct = ReadWriteSequenceFailed });
            seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = ReadBuiltInVFResult, FailedAct = ReadWriteSequenceFailed });
            seq.OnSuccessCompleted = ReadWriteSequenceSucceed;
            seq.Execute();
        }

        /// <summary>
        /// All read/write operations are complete successfully handler.
        /// </summary>
        private void ReadWriteSequenceSucceed()
        {
            // All five write chains share this handler, so a subscriber to the base completion
            // cannot tell from the result alone which chain finished.
            RaiseReadWriteSequenceCompleted(SequenceResultType.True);
        }

        /// <summary>
        /// Queues the same steps as InterruptBuiltInVF and AbortBuiltInVF: the pre-operations, then
        /// the Cancel write.
        /// </summary>
        public void VerifyingStopBuiltInVFMode()
        {
            ActionSequence seq = new ActionSequence();
            seq.ActItems.AddRange(WritePreOperations);
            seq.ActItems.Add(new ActionSequenceItem() { ExecuteAct = WriteBuiltInVFInterrupt, FailedAct = ReadWriteSequenceFailed });
            seq.OnSuccessCompleted = ReadWriteSequenceSucceed;
            seq.Execute();
        }

        /// <summary>
        /// Discards the failure details, including the communication flag, and reports only False
        /// to progress subscribers.
        /// </summary>
        private void ReadBuintInVFProgressSequenceFailed(ExecuteActionCallbackArgs failedAct)
        {
            RaiseReadBuintInVFProgressSequenceCompleted(SequenceResultType.False);
        }

        /// <summary>
        /// Reached only after the single progress read step succeeds; BuiltInVFProgressValue has
        /// already been updated by then.
        /// </summary>
        private void ReadBuintInVFProgressSequenceSucceed()
        {
            RaiseReadBuintInVFProgressSequenceCompleted(SequenceResultType.True);
        }

        /// <summary>
        /// Runs the Cancel write directly, outside any ActionSequence and without pre-operations.
        /// The outcome goes only to the caller's callback and never reaches the completion
        /// delegates.
        /// </summary>
        public void InterruptBuiltInVF(ExecuteActionCallback onWriteResult)
        {
            WriteBuiltInVFInterrupt(onWriteResult);
        }

        /// <summary>
        /// Writes Cancel to the exe parameter. The communication flag is true only when the
        /// returned error's code is CommunicationError; any other error, or no error, leaves it
        /// false. The success flag is passed on unchanged, and a null callback means the outcome is
        /// ignored.
        /// </summary>
        private void WriteBuiltInVFInterrupt(ExecuteActionCallback onWriteResult)
        {
            ReadWriteUtility.WriteBuintInVF("Built-in verification exe"
                , EnumBuiltInVFExeType.BuiltInVFExe_Cancel, (retResult, error) =>
            {
                ExecuteActionCallbackArgs arg = new ExecuteActionCallbackArgs();
                if (error != null)
                {
                    arg.HasCommunicatinError = error.ErrorInfo.Error == DataAccessError.CommunicationError;
                }
                else
                {
                    arg.HasCommunicatinError = false;
                }

                if (onWriteResult != null)
                {
                    onWriteResult(retResult, arg);
                }
            });
        }


        /// <summary>
        /// Mirrors WriteBuiltInVFInterrupt but writes Execute to the same parameter, using the same
        /// single-error communication check.
        /// </summary>
        private void WriteBuiltInVFExecution(ExecuteActionCallback onWriteResult)
        {
            ReadWriteUtility.WriteBuintInVF("Built-in verification exe", EnumBuiltInVFExeType.BuiltInVFExe_Execute, (retResult, error) =>
            {
                ExecuteActionCallbackArgs arg = new ExecuteActionCallbackArgs();
                if (error != null)
                {
                    arg.HasCommunicatinError = error.ErrorInfo.Error == DataAccessError.CommunicationError;
                }
                else
                {
                    arg.HasCommunicatinError = false;
                }

                if (onWriteResult != null)
                {
                    onWriteResult(retResult, arg);
                }
            });
        }

        /// <summary>
        /// Sends all five stored selections in one write of the target parameter. They are the
        /// values stored by the latest ExcuteBuiltInVF call, or all false if it has never been
        /// called.
        /// </summary>
        private void WriteSelectedVFOptionExecution(ExecuteActionCallback onWriteResult)
        {
            ReadWriteUtility.WriteBuiltinVerificationOption("Built-in verification target"
                , sensorCircuitSelected, signalProcessingCircuitSelected, calculationCircuitSelected, alarmCheckSelected, alarmHistoryCheckSelected, (retResult, error) =>
            {
                ExecuteActionCallbackArgs arg = new ExecuteActionCallbackArgs();
                if (error != null)
                {
                    arg.HasCommunicatinError = error.ErrorInfo.Error == DataAccessError.CommunicationError;
                }
                else
                {
                    arg.HasCommunicatinError = false;
                }

                if (onWriteResult != null)
                {
                    onWriteResult(retResult, arg);
                }
            });
        }

        public EnumBuiltInVFProgressType BuiltInVFProgressValue
        {
            get { return builtInVFProgressValue; }
            set { builtInVFProgressValue = value; }
        }

        public EnumBuiltInVFExeType BuiltInVFModeValue
        {
            get { return builtInVFModeValue; }
            set { builtInVFModeValue = value; }
        }

        /// <summary>
        /// Reads only the exe parameter. VFVariables.BuiltInVFExe is copied into BuiltInVFModeValue
        /// only when retResult is true, so a failed read keeps the earlier mode.
        /// </summary>
        private void ReadBuiltInVFMode(ExecuteActionCallback onReadResult)
        {
            List<string> parameters = new List<string>();
            parameters.Add("Built-in verification exe");
            ReadVFParameterRequestMessage reqMsg = new ReadVFParameterRequestMessage { Parameters = parameters };
            List<ReadVFParameterRequestMessage> reqMsgs = new List<ReadVFParameterRequestMessage> { reqMsg };

            ReadWriteUtility.ReadVFParameter(reqMsgs, (retResult, errors) =>
            {
                if (retResult)
                {
                    BuiltInVFModeValue = ReadWriteUtility.VFVariables.BuiltInVFExe;
                }

                ExecuteActionCallbackArgs arg = new ExecuteActionCallbackArgs();
                bool hasCommunicateError = false;
                // Scans the errors and stops at the first CommunicationError. For example, [other,
                // CommunicationError] gives true, [other] gives false, and a null or empty list
                // gives false.
                if (errors != null)
                {
                    foreach (var err in errors)
                    {
                        if (err.ErrorInfo.Error == Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.CommunicationError)
                        {
                            hasCommunicateError = true;
                            break;
                        }
                    }

                    arg.HasCommunicatinError = hasCommunicateError;
                }
                else
                {
                    arg.HasCommunicatinError = false;
                }

                if (onReadResult != null)
                {
                    onReadResult(retResult, arg);
                }
            }, 3);
        }


        /// <summary>
        /// Same pattern as ReadBuiltInVFMode, applied to the status parameter. BuiltInVFProgress is
        /// copied only when the read succeeds.
        /// </summary>
        private void ReadBuiltInVFProgress(ExecuteActionCallback onReadResult)
        {
            List<string> parameters = new List<string>();
            parameters.Add("Built-in verification status");
            ReadVFParameterRequestMessage reqMsg = new ReadVFParameterRequestMessage { Parameters = parameters };
            List<ReadVFParameterRequestMessage> reqMsgs = new List<ReadVFParameterRequestMessage> { reqMsg };

            ReadWriteUtility.ReadVFParameter(reqMsgs, (retResult, errors) =>
            {
                if (retResult)
                {
                    BuiltInVFProgressValue = ReadWriteUtility.VFVariables.BuiltInVFProgress;
                }

                ExecuteActionCallbackArgs arg = new ExecuteActionCallbackArgs();
                bool hasCommunicateError = false;
                if (errors != null)
                {
                    foreach (var err in errors)
                    {
                        if (err.ErrorInfo.Error == Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.CommunicationError)
                        {
                            hasCommunicateError = true;
                            break;
                        }
                    }

                    arg.HasCommunicatinError = hasCommunicateError;
                }
                else
                {
                    arg.HasCommunicatinError = false;
                }

                if (onReadResult != null)
                {
                    onReadResult(retResult, arg);
                }
            }, 3);
        }

        /// <summary>
        /// Writes LatestResult to the select parameter, using the same single-error communication
        /// check as the other writes.
        /// </summary>
        private void WriteBuiltInVFSwitch(ExecuteActionCallback onWriteResult)
        {
            ReadWriteUtility.WriteBuiltInVFSwitch("Built-in verification select"
                , EnumBuiltInVFSwitchType.BuiltInVFSwitch_LatestResult, (retResult, error) =>
                {
                    ExecuteActionCallbackArgs arg = new ExecuteActionCallbackArgs();
                    if (error != null)
                    {
                        arg.HasCommunicatinError = error.ErrorInfo.Error == DataAccessError.CommunicationError;
                    }
                    else
                    {
                        arg.HasCommunicatinError = false;
                    }

                    if (onWriteResult != null)
                    {
                        onWriteResult(retResult, arg);
                    }
                });
        }



        /// <summary>
        /// Requests the five per-check results and the overall result in one message. On success,
        /// GetBuintInVFResult copies them into VFResult before the sequence is told; on failure,
        /// VFResult keeps its earlier contents.
        /// </summary>
        private void ReadBuiltInVFResult(ExecuteActionCallback onReadResult)
        {
            List<string> parameters = new List<string>();
            parameters.Add("Sensor circuit result");
            parameters.Add("Signal processing circuit result");
            parameters.Add("Calculation circuit result");
            parameters.Add("Alarm check result");
            parameters.Add("Alarm history check result");
            parameters.Add("Built-in verification result");

            ReadVFParameterRequestMessage reqMsg = new ReadVFParameterRequestMessage { Parameters = parameters };
            List<ReadVFParameterRequestMessage> reqMsgs = new List<ReadVFParameterRequestMessage> { reqMsg };

            // retResult decides whether the results are copied, while the error list only sets the
            // communication flag. A true result with a non-empty error list still copies every
            // value.
            ReadWriteUtility.ReadVFParameter(reqMsgs, (retResult, errors) =>
                {
                    if (retResult)
                    {
                        GetBuintInVFResult();
                    }

                    ExecuteActionCallbackArgs arg = new ExecuteActionCallbackArgs();
                    bool hasCommunicateError = false;
                    if (errors != null)
                    {
                        foreach (var err in errors)
                        {
                            if (err.ErrorInfo.Error == Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.CommunicationError)
                            {
                                hasCommunicateError = true;
                                break;
                            }
                        }

                        arg.HasCommunicatinError = hasCommunicateError;
                    }
                    else
                    {
                        arg.HasCommunicatinError = false;
                    }

                    if (onReadResult != null)
                    {
                        onReadResult(retResult, arg);
                    }
                }, 3);
        }

        /// <summary>
        /// Reads whichever names DatasetSaveBuintInVFParameters holds. Unlike the other reads it
        /// copies nothing from VFVariables and only reports success and the communication flag.
        /// </summary>
        private void ReadDatasetSaveBuintInVFParameters(ExecuteActionCallback onReadResult)
        {
            ReadVFParameterRequestMessage reqMsg = new ReadVFParameterRequestMessage { Parameters = DatasetSaveBuintInVFParameters };
            List<ReadVFParameterRequestMessage> reqMsgs = new List<ReadVFParameterRequestMessage> { reqMsg };

            ReadWriteUtility.ReadVFParameter(reqMsgs, (retResult, errors) =>
            {
                ExecuteActionCallbackArgs arg = new ExecuteActionCallbackArgs();
                bool hasCommunicateError = false;
                if (errors != null)
                {
                    foreach (var err in errors)
                    {
                        if (err.ErrorInfo.Error == Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.CommunicationError)
                        {
                            hasCommunicateError = true;
                            break;
                        }
                    }

                    arg.HasCommunicatinError = hasCommunicateError;
                }
                else
                {
                    arg.HasCommunicatinError = false;
                }

                if (onReadResult != null)
                {
                    onReadResult(retResult, arg);
                }
            }, 3);
        }

        /// <summary>
        /// Collects name-value pairs from the context variables for the same name list and asks
        /// ReadWriteUtility to save them. The save outcome and communication flag are passed to the
        /// callback in the same form as a read result.
        /// </summary>
        private void SaveBuintInVFParametersToDataset(ExecuteActionCallback onReadResult)
        {
            Dictionary<string, DataValue> parameterDatas = new Dictionary<string, DataValue>();
            parameterDatas = GetParameterDatas(DatasetSaveBuintInVFParameters);
            SaveToDatasetRequestMessage reqMsg = new SaveToDatasetRequestMessage { Parameters = parameterDatas };
            ReadWriteUtility.SaveToDataset(new List<SaveToDatasetRequestMessage> { reqMsg }, (retSave, errors) =>
            {
                ExecuteActionCallbackArgs arg = new ExecuteActionCallbackArgs();
                bool hasCommunicateError = false;
                if (errors != null)
                {
                    foreach (var err in errors)
                    {
                        if (err.ErrorInfo.Error == Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.CommunicationError)
                        {
                            hasCommunicateError = true;
                            break;
                        }
                    }

                    arg.HasCommunicatinError = hasCommunicateError;
                }
                else
                {
                    arg.HasCommunicatinError = false;
                }

                if (onReadResult != null)
                {
                    onReadResult(retSave, arg);
                }
            });
        }

        /// <summary>
        /// Looks each name up in the context variables and keeps only non-null values. For example,
        /// names [A, B] with B unset yield {A}. A name that is listed twice and has a value makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        private Dictionary<String, DataValue> GetParameterDatas(List<string> parameterNames)
        {
            Dictionary<String, DataValue> ret = new Dictionary<String, DataValue>();
            foreach (var parameter in parameterNames)
            {
                DataValue value = FunctionContext.Variables.GetVariableValue(parameter);
                if (value != null)
                {
                    ret.Add(parameter, value);
                }
            }

            return ret;
        }

        /// <summary>
        /// Shortcut to the context's shared result object, so writes made here are visible to
        /// anything else that holds the same context.
        /// </summary>
        private VFResult vfResult { get { return FunctionContext.VFResult; } }
        /// <summary>
        /// Fills all six result fields from the values most recently placed in VFVariables. It is
        /// called only after ReadBuiltInVFResult's read succeeds; called at any other time, it
        /// would copy whatever VFVariables held from before.
        /// </summary>
        private void GetBuintInVFResult()
        {
            vfResult.SensorCircuitResult = GetSensorCircuitRslt();
            vfResult.SigCircuitResult = GetSignalProcessingCircuitRslt();
            vfResult.CalculationCircuitResult = GetCalculationCircuitRslt();
            vfResult.AlarmCheckResult = GetAlarmCheckRslt();
            vfResult.AlarmHistoryResult = GetAlarmHistoryCheckRslt();
            vfResult.BuiltInVFResult = GetBuiltInVFResult();
        }

        /// <summary>
        /// Stores the overall result as its numeric Int32 value instead of mapping it through
        /// ConvertorEnmuResultToDispResult like the per-check results.
        /// </summary>
        private Int32 GetBuiltInVFResult()
        {
            return (Int32)ReadWriteUtility.VFVariables.BuiltInVFRslt;
        }

        /// <summary>
        /// Each per-check result gets a localized label from resources, a mapped pass/fail/NA value
        /// and the local time at which it is built. Because the five results are built one after
        /// another, their times can differ slightly.
        /// </summary>
        private VerificationResult GetSensorCircuitRslt()
        {
            VerificationResult sensor = new VerificationResult();
            sensor.Name = SELVATRA.Verification.Resources.Resources.Label_Sensor_Circuit;
            sensor.Result = ConvertorEnmuResultToDispResult(ReadWriteUtility.VFVariables.SensorCircuitRslt);
            sensor.LastTime = DateTime.Now;
            return sensor;
        }

        private VerificationResult GetSignalProcessingCircuitRslt()
        {
            VerificationResult signalCircut = new VerificationResult();
            signalCircut.Name = SELVATRA.Verification.Resources.Resources.Label_Signal_Processing_Circuit;
            signalCircut.Result = ConvertorEnmuResultToDispResult(ReadWriteUtility.VFVariables.SignalProcessingCircuitRslt);
            signalCircut.LastTime = DateTime.Now;
            return signalCircut;
        }

        private VerificationResult GetCalculationCircuitRslt()
        {
            VerificationResult CalculationCircut = new VerificationResult();
            CalculationCircut.Name = SELVATRA.Verification.Resources.Resources.Label_Calculation_Circuit;
            CalculationCircut.Result = ConvertorEnmuResultToDispResult(ReadWriteUtility.VFVariables.CalculationCircuitRslt);
            CalculationCircut.LastTime = DateTime.Now;
            return CalculationCircut;
        }

        private VerificationResult GetAlarmCheckRslt()
        {
            VerificationResult AlarmCheckRslt = new VerificationResult();
            AlarmCheckRslt.Name = SELVATRA.Verification.Resources.Resources.Label_Alarm_Check;
            AlarmCheckRslt.Result = ConvertorEnmuResultToDispResult(ReadWriteUtility.VFVariables.AlarmCheckRslt);
            AlarmCheckRslt.LastTime = DateTime.Now;
            return AlarmCheckRslt;
        }

        private VerificationResult GetAlarmHistoryCheckRslt()
        {
            VerificationResult alarmHistoryCheckRslt = new VerificationResult();
            alarmHistoryCheckRslt.Name = SELVATRA.Verification.Resources.Resources.Label_Alarm_History;
            alarmHistoryCheckRslt.Result = ConvertorEnmuResultToDispResult(ReadWriteUtility.VFVariables.AlarmHistoryCheckRslt);
            alarmHistoryCheckRslt.LastTime = DateTime.Now;
            return alarmHistoryCheckRslt;
        }

        /// <summary>
        /// Failed and Passed map directly. Every other enum value falls through to the NA default,
        /// so an unrecognized device value is shown as NA instead of raising an error.
        /// </summary>
        private VerificationResults ConvertorEnmuResultToDispResult(EnumBuiltInVFResultType enmuResult)
        {
            VerificationResults ret = VerificationResults.NA;
            switch (enmuResult)
            {
                case EnumBuiltInVFResultType.BuiltInVFResult_Failed:
                    ret = VerificationResults.Failed;
                    break;
                case EnumBuiltInVFResultType.BuiltInVFResult_Passed:
                    ret = VerificationResults.Passed;
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Public entry for the target read: a single-step chain whose outcome is reported through
        /// ReadBuiltinVerificationTargetSequenceCompleted.
        /// </summary>
        public void ReadBuiltinVerificationTarget()
        {
            ActionSequence seq = new ActionSequence
            {
                ActItems = 
                { 
                    new ActionSequenceItem(){ExecuteAct=ReadBuiltinVerificationTarget, FailedAct = ReadBuiltinVerificationTargetSequenceFailed}
                },
                OnSuccessCompleted = ReadBuiltinVerificationTargetSequenceSucceed,
            };
            seq.Execute();
        }
        /// <summary>
        /// An overload of the public method, chosen by its callback parameter. It stores
        /// BuiltInVFTarget into the public byte field only on success, before reporting to the
        /// sequence.
        /// </summary>
        private void ReadBuiltinVerificationTarget(ExecuteActionCallback onReadResult)
        {
            List<string> parameters = new List<string>();
            parameters.Add("Built-in verification target");
            ReadVFParameterRequestMessage reqMsg = new ReadVFParameterRequestMessage { Parameters = parameters };
            List<ReadVFParameterRequestMessage> reqMsgs = new List<ReadVFParameterRequestMessage> { reqMsg };

            ReadWriteUtility.ReadVFParameter(reqMsgs, (retResult, errors) =>
            {
                if (retResult)
                {
                    builtinVerificationTarget = ReadWriteUtility.VFVariables.BuiltInVFTarget;
                }

                ExecuteActionCallbackArgs arg = new ExecuteActionCallbackArgs();
                bool hasCommunicateError = false;
                if (errors != null)
                {
                    foreach (var err in errors)
                    {
                        if (err.ErrorInfo.Error == Welbetor.IA.Device.AdvFunc.Datatypes.Parameters.DataAccessError.CommunicationError)
                        {
                            hasCommunicateError = true;
                            break;
                        }
                    }

                    arg.HasCommunicatinError = hasCommunicateError;
                }
                else
                {
                    arg.HasCommunicatinError = false;
                }

                if (onReadResult != null)
                {
                    onReadResult(retResult, arg);
                }
            }, 3);
        }

        /// <summary>
        /// Notifies target-read subscribers and does nothing when none are attached.
        /// </summary>
        private void RaiseReadBuiltinVerificationTargetSequenceCompleted(SequenceResultType result)
        {
            if (ReadBuiltinVerificationTargetSequenceCompleted != null)
            {
                ReadBuiltinVerificationTargetSequenceCompleted(this, new SequenceCompletedEventArgs<SequenceResultType>(result));
            }
        }

        /// <summary>
        /// Runs after the target read succeeds, so builtinVerificationTarget already holds the new
        /// byte.
        /// </summary>
        private void ReadBuiltinVerificationTargetSequenceSucceed()
        {
            RaiseReadBuiltinVerificationTargetSequenceCompleted(SequenceResultType.True);
        }

        /// <summary>
        /// Reports False without passing on whether the failure was a communication error.
        /// </summary>
        private void ReadBuiltinVerificationTargetSequenceFailed(ExecuteActionCallbackArgs failedAct)
        {
            RaiseReadBuiltinVerificationTargetSequenceCompleted(SequenceResultType.False);
        }
    }


}
