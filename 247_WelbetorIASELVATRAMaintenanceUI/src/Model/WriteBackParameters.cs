/*
 * Keeps rollback data for one of three maintenance functions: waveform monitor, frequency analyzer
 * or sensor prediction. The active function is chosen by the started flags, checked in that order.
 * Changed VariableItem values become label/original-value rows, which WriteRollBackParameterToFile
 * saves as string pairs in a per-function file under the user's personal folder.
 * ReadRollBackParameters loads that file and parses each known label back into the matching item's
 * OriginalValue. WriteOriginalValueToDevice then sends those values to the device through an
 * ActionSequence that first releases write protection and the user role, and deletes the file on
 * success. A started flag must be set before any file or device call, because both the file name
 * and the set of parameters depend on it.
 */
using Welbetor.IA.Device.AdvFunc.UI.Extensions;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.SELVATRA.AdvFunc.Datatypes.Utility;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.SELVATRA.Maintenance.Resources;
using Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;

namespace Welbetor.IA.SELVATRA.Maintenance.UI.Model
{
    /// <summary>
    /// WriteBack Rollback Parameters Class
    /// </summary>
    public class WriteBackParameters 
    {
        /// <summary>
        /// Whether WavrformMonitor is started or not.
        /// </summary>
        private bool isStartedWaveMonitor;

        /// <summary>
        /// Whether FrequencyAnalyzer is started or not.
        /// </summary>
        private bool isStartedFrequencyAnalyzer;

        /// <summary>
        /// Whether SensorPrediction is started or not.
        /// </summary>
        private bool isStartedSensorPrediction;

        /// <summary>
        /// Gets the Maintenance function context.
        /// </summary>
        public MaintenanceFunctionContext Context { get; private set; }

        #region Properties

        /// <summary>
        /// Noise Balance Mode object.
        /// </summary>
        private VariableItem<NoiseBalanceModes> noiseBalanceMode = new VariableItem<NoiseBalanceModes>();

        /// <summary>
        /// Noise Ratio object.
        /// </summary>
        private VariableItem<float> noiseRatio = new VariableItem<float>();

        /// <summary>
        /// TLA object.
        /// </summary>
        private VariableItem<float> tLA = new VariableItem<float>();

        /// <summary>
        /// singalLevel object.
        /// </summary>
        private VariableItem<float> signalLevel = new VariableItem<float>();

        /// <summary>
        /// prognosisPeriod object.
        /// </summary>
        private VariableItem<ushort> prognosisPeriod = new VariableItem<ushort>();

        /// <summary>
        /// prognosisAlarmTime object.
        /// </summary>
        private VariableItem<ushort> prognosisAlarmTime = new VariableItem<ushort>();

        /// <summary>
        /// prognosisLevel object.
        /// </summary>
        private VariableItem<float> prognosisLevel = new VariableItem<float>();

        /// <summary>
        /// prognosisTypeItems object.
        /// </summary>
        private VariableItem<uint> prognosisTypeItem = new VariableItem<uint>();

        /// <summary>
        /// currentPrognosisSelectedtype object.
        /// </summary>
        private VariableItem<uint> currentPrognosisSelectedType = new VariableItem<uint>();

        /// <summary>
        /// Rollback file path.
        /// </summary>
        private string filePath = string.Empty;

        /// <summary>
        /// Parameters read from the rollback file.
        /// </summary>
        public List<RollbackParameter> rollBackFileParameters = new List<RollbackParameter>();


        /// <summary>
        /// Gets the Noise Balance Mode.
        /// </summary>
        public VariableItem<NoiseBalanceModes> NoiseBalanceMode
        {
            // Each getter returns the instance held in its field, so assignments made through the
            // property land on the shared item. GetParameterValueFromRollBackBinaryFile relies on
            // this when it sets OriginalValue through these properties. That assignment compiles
            // only because VariableItem is a reference type.
            get
            {
                return this.noiseBalanceMode;
            }
        }

        /// <summary>
        /// Gets the Noise Ratio.
        /// </summary>
        public VariableItem<float> NoiseRatio
        {
            get
            {
                return this.noiseRatio;
            }
        }

        /// <summary>
        /// Gets the TLA.
        /// </summary>
        public VariableItem<float> TLA
        {
            get
            {
                return this.tLA;
            }
        }

        /// <summary>
        /// Gets the Signal Level.
        /// </summary>
        public VariableItem<float> SignalLevel
        {
            get
            {
                return this.signalLevel;
            }
        }

        /// <summary>
        /// Gets the Prognosis Period.
        /// </summary>
        public VariableItem<ushort> PrognosisPeriod
        {
            get
            {
                return this.prognosisPeriod;
            }
        }

        /// <summary>
        /// Gets the Prognosis Alarm Time.
        /// </summary>
        public VariableItem<ushort> PrognosisAlarmTime
        {
            get
            {
                return this.prognosisAlarmTime;
            }
        }

        /// <summary>
        /// Gets the Prognosis Level.
        /// </summary>
        public VariableItem<float> PrognosisLevel
        {
            get
            {
                return this.prognosisLevel;
            }
        }

        /// <summary>
        /// Gets the Prognosis Type.
        /// </summary>
        public VariableItem<uint> PrognosisTypeItem
        {
            get
            {
                return this.prognosisTypeItem;
            }
        }

        /// <summary>
        /// Gets the Current Prognosis Selected Type.
        /// </summary>
        public VariableItem<uint> CurrentPrognosisSelectedType
        {
            get
            {
                return this.currentPrognosisSelectedType;
            }
        }

        #endregion

        /// <summary>
        /// Constructor of WriteBackParameters.
        /// </summary>
        /// <param name="context">The context object.</param>
        public WriteBackParameters(MaintenanceFunctionContext context)
        {
            // Context is the only constructor input. Device writes, the release steps, the
            // optional relative folder in FilePath and the error message box on a failed delete
            // all go through it.
            this.Context = context;
        }

        /// <summary>
        /// Gets a value indicating whether whether WavrformMonitor is started or not.
        /// </summary>
        public bool IsStartedWaveMonitor
        {
            get
            {
                return this.isStartedWaveMonitor;
            }

            set
            {
                this.isStartedWaveMonitor = true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether whether FrequencyAnalyzer is started or not.
        /// </summary>
        public bool IsStartedFrequencyAnalyzer
        {
            get
            {
                return this.isStartedFrequencyAnalyzer;
            }

            set
            {
                this.isStartedFrequencyAnalyzer = true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether whether SensorPrediction is started or not.
        /// </summary>
        public bool IsStartedSensorPrediction
        {
            get
            {
                return this.isStartedSensorPrediction;
            }

            set
            {
                this.isStartedSensorPrediction = true;
            }
        }

        /// <summary>
        /// Creates config information shown on write back window.
        /// </summary>
        /// <returns>collection of config information.</returns>
        public virtual List<DisplayInfo> CreateConfigInfo()
        {
            // Starts empty, so when no started flag is set the caller gets an empty list.
            // WriteRollBackParameterToFile then treats that as nothing to save.
            List<DisplayInfo> displayInfo = new List<DisplayInfo>();

            // The flags are checked in a fixed order, so if more than one is set the waveform
            // monitor wins, then the frequency analyzer. FilePath, WriteOriginalValueToDevice and
            // GetParameterValueFromRollBackBinaryFile use the same order, which keeps the rows,
            // the file and the written values on one function.
            if (this.IsStartedWaveMonitor)
            {
                displayInfo = this.CreatWaveMonitorConfigInfo();
            }
            else if (this.IsStartedFrequencyAnalyzer)
            {
                displayInfo = this.CreatFrequencyAnalyzerConfigInfo();
            }
            else if (this.IsStartedSensorPrediction)
            {
                displayInfo = this.CreatSensorPredictionConfigInfo();
            }

            return displayInfo;
        }

        /// <summary>
        /// StartedWaveMonitor config information Writing method.
        /// </summary>
        /// <returns>StartedWaveMonitor config information .</returns>
        private List<DisplayInfo> CreatWaveMonitorConfigInfo()
        {
            // Only items whose IsChanged is true produce a row. The labels later become the keys
            // stored in the rollback file, so they must equal the resource labels that the read
            // and write-back loops compare against.
            List<DisplayInfo> displayInfo = new List<DisplayInfo>();

            // Noise Balance Mode.
            if (this.NoiseBalanceMode.IsChanged)
            {
                // The enum is shown as its numeric uint value, which is the text that uint.Parse
                // reads back when the file is loaded.
                displayInfo.Add(new DisplayInfo() 
                { 
                    Label = Resources.Resources.Label_Rollback_Noise_Balance_Mode, 
                    OriginalValue = ((uint)this.NoiseBalanceMode.OriginalValue).ToString(), 
                    CurrentValue = ((uint)this.NoiseBalanceMode.Value).ToString() 
                });
            }

            // Noise Ratio.
            if (this.NoiseRatio.IsChanged)
            {
                // F2 keeps two decimals in the current culture, so 0.456 is saved as 0.46. The
                // value later sent to the device is therefore the rounded one. float.Parse reads
                // it back using the current culture as well.
                displayInfo.Add(new DisplayInfo() 
                { 
                    Label = Resources.Resources.Label_Rollback_Noise_Ratio, 
                    OriginalValue = this.NoiseRatio.OriginalValue.ToString("F2"), 
                    CurrentValue = this.NoiseRatio.Value.ToString("F2") 
                });
            }

            // TLA.
            if (this.TLA.IsChanged)
            {
                // TLA keeps one decimal, so 12.34 is stored and later written back as 12.3.
                displayInfo.Add(new DisplayInfo()
                {
                    Label = Resources.Resources.Label_Rollback_TLA,
                    OriginalValue = this.TLA.OriginalValue.ToString("F1"),
                    CurrentValue = this.TLA.Value.ToString("F1")
                });
            }

            return displayInfo;
        }

        /// <summary>
        /// StartedFrequencyAnalyzer config information Writing method.
        /// </summary>
        /// <returns>StartedFrequencyAnalyzer config information .</returns>
        private List<DisplayInfo> CreatFrequencyAnalyzerConfigInfo()
        {
            // Shares the two noise rows with the waveform monitor list but adds the signal level
            // instead of TLA. This matches the labels the frequency analyzer write-back loop
            // accepts.
            List<DisplayInfo> displayInfo = new List<DisplayInfo>();

            // Noise Balace Mode.
            if (this.NoiseBalanceMode.IsChanged)
            {
                displayInfo.Add(new DisplayInfo() 
                { 
                    Label = Resources.Resources.Label_Rollback_Noise_Balance_Mode, 
                    OriginalValue = ((uint)this.NoiseBalanceMode.OriginalValue).ToString(), 
                    CurrentValue = ((uint)this.NoiseBalanceMode.Value).ToString() 
                });
            }

            // Noise Ratio.
            if (this.NoiseRatio.IsChanged)
            {
                displayInfo.Add(new DisplayInfo() 
                { 
                    Label = Resources.Resources.Label_Rollback_Noise_Ratio, 
                    OriginalValue = this.NoiseRatio.OriginalValue.ToString("F2"), 
                    CurrentValue = this.NoiseRatio.Value.ToString("F2") 
                });
            }

            // Singal Level.
            if (this.SignalLevel.IsChanged)
            {
                // Signal level keeps one decimal, the same precision as TLA, so 3.25 is shown and
                // saved as a value rounded to one place.
                displayInfo.Add(new DisplayInfo() 
                { 
                    Label = Resources.Resources.Label_Rollback_Signal_Level, 
                    OriginalValue = this.SignalLevel.OriginalValue.ToString("F1"), 
                    CurrentValue = this.SignalLevel.Value.ToString("F1") 
                });
            }

            return displayInfo;
        }

        /// <summary>
        /// StartedSensorPrediction CreatConfigInformation method.
        /// </summary>
        /// <returns>StartedSensorPrediction Config Information.</returns>
        private List<DisplayInfo> CreatSensorPredictionConfigInfo()
        {
            // Covers the five prognosis items. The ushort and uint values use default integer
            // formatting, so they round-trip exactly through ushort.Parse and uint.Parse.
            List<DisplayInfo> displayInfo = new List<DisplayInfo>();
            
            // Prediction Period.
            if (this.PrognosisPeriod.IsChanged)
            {
                displayInfo.Add(new DisplayInfo() 
                { 
                    Label = Resources.Resources.Label_Rollback_Prediction_Period, 
                    OriginalValue = (this.PrognosisPeriod.OriginalValue).ToString(), 
                    CurrentValue = (this.PrognosisPeriod.Value).ToString() 
                });
            }

            // Prediction Alarm Time.
            if (this.PrognosisAlarmTime.IsChanged)
            {
                displayInfo.Add(new DisplayInfo() 
                { 
                    Label = Resources.Resources.Label_Rollback_Prediction_Alarm_Time, 
                    OriginalValue = (this.PrognosisAlarmTime.OriginalValue).ToString(), 
                    CurrentValue = (this.PrognosisAlarmTime.Value).ToString() 
                });
            }

            // Prediction level.
            if (this.PrognosisLevel.IsChanged)
            {
                // Prognosis level is the only rounded prognosis value, kept to two decimals as
                // with the noise ratio.
                displayInfo.Add(new DisplayInfo() 
                { 
                    Label = Resources.Resources.Label_Rollback_Prediction_Level, 
                    OriginalValue = this.PrognosisLevel.OriginalValue.ToString("F2"), 
                    CurrentValue = this.PrognosisLevel.Value.ToString("F2") 
                });
            }

            // Prognosis Type.
            if (this.PrognosisTypeItem.IsChanged)
            {
                // Type and select are stored as raw uint codes. WritePrognosisType and
                // WritePrognosisSelect cast them to their enums only at send time.
                displayInfo.Add(new DisplayInfo() 
                { 
                    Label = Resources.Resources.Label_Rollback_Prediction_Type, 
                    OriginalValue = (this.PrognosisTypeItem.OriginalValue).ToString(), 
                    CurrentValue = (this.PrognosisTypeItem.Value).ToString() 
                });
            }

            // Prognosis Select.
            if (this.CurrentPrognosisSelectedType.IsChanged)
            {
                displayInfo.Add(new DisplayInfo() 
                { 
                    Label = Resources.Resources.Label_Rollback_Prediction_Select, 
                    OriginalValue = (this.CurrentPrognosisSelectedType.OriginalValue).ToString(), 
                    CurrentValue = (this.CurrentPrognosisSelectedType.Value).ToString() 
                });
            }

            return displayInfo;
        }

        /// <summary>
        /// Request original value of the started function to device.
        /// </summary>
        /// <param name="onWrote">The execute action callback.</param>
        public void WriteOriginalValueToDevice(ExecuteActionCallback onWrote)
        {
            // Without a prior ReadRollBackParameters that found entries, the list is empty or null
            // and nothing is sent. If no started flag is set, no branch runs and onWrote is not
            // called at all, so the caller must not wait on it in that case.
            if (this.rollBackFileParameters != null && this.rollBackFileParameters.Count > 0)
            {
                if (this.IsStartedWaveMonitor)
                {
                    WriteWaveformMonitorOriginalValueToDevice(onWrote);
                }
                else if (this.IsStartedFrequencyAnalyzer)
                {
                    WriteFrequencyAnalyzerOriginalValueToDevice(onWrote);
                }
                else if (this.IsStartedSensorPrediction)
                {
                    WriteSensorPrognosisOriginalValueToDevice(onWrote);
                }
            }
        }

        /// <summary>
        /// Request waveformMonitor original value to device.
        /// </summary>
        /// <param name="onWrote">The execute action callback.</param>
        public void WriteWaveformMonitorOriginalValueToDevice(ExecuteActionCallback onWrote)
        {
            // Every queued step shares this handler, so a failing step reports false to the caller
            // together with that step's callback arguments.
            Action<ExecuteActionCallbackArgs> onFailed = (arg) =>
            {
                onWrote(false, arg);
            };
            // The release steps are queued ahead of every value write. They call Context's
            // write-protect and user-role operators before any parameter message is sent.
            var actionSequence = new ActionSequence();
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReleaseWriteProtect,
                FailedAct = onFailed,
            });
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReleaseUserRole,
                FailedAct = onFailed,
            });

            // One write step is queued per matching file entry, in file order. Entries whose label
            // is neither noise label nor TLA are skipped. Both noise labels map to WriteNoiseMode,
            // so a file holding both queues that step once per entry.
            foreach (RollbackParameter rBParameter in rollBackFileParameters)
            {
                if (rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_Noise_Balance_Mode)
                    || rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_Noise_Ratio))
                {
                    actionSequence.ActItems.Add(new ActionSequenceItem()
                    {
                        ExecuteAct = this.WriteNoiseMode,
                        FailedAct = onFailed,
                    });
                }
                else if (rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_TLA))
                {
                    actionSequence.ActItems.Add(new ActionSequenceItem()
                    {
                        ExecuteAct = this.WriteTLA,
                        FailedAct = onFailed,
                    });
                }
            }

            // Assigned before Execute so it is in place when the last step finishes. On success
            // the rollback file is removed, and the caller gets true with HasCommunicatinError
            // false.
            actionSequence.OnSuccessCompleted = () =>
            {
                this.DeleteRollBackFile();
                onWrote(
                    true,
                    new ExecuteActionCallbackArgs
                    {
                        HasCommunicatinError = false
                    });
            };
            // Results reach the caller only through onFailed or OnSuccessCompleted. This method
            // returns as soon as the sequence is started.
            actionSequence.Execute();
        }

        /// <summary>
        /// Request FrequencyAnalyzer original value to device.
        /// </summary>
        /// <param name="onWrote">The execute action callback.</param>
        public void WriteFrequencyAnalyzerOriginalValueToDevice(ExecuteActionCallback onWrote)
        {
            // Same shape as the waveform monitor sequence: shared failure handler, then the two
            // release steps, then the value writes.
            Action<ExecuteActionCallbackArgs> onFailed = (arg) =>
            {
                onWrote(false, arg);
            };
            var actionSequence = new ActionSequence();
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReleaseWriteProtect,
                FailedAct = onFailed,
            });
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReleaseUserRole,
                FailedAct = onFailed,
            });

            // Entries whose label is neither noise label nor the signal level label are ignored.
            foreach (RollbackParameter rBParameter in rollBackFileParameters)
            {
                // Either noise label queues WriteNoiseMode, which sends the mode and the ratio
                // together.
                if (rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_Noise_Balance_Mode)
                    || rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_Noise_Ratio))
                {
                    actionSequence.ActItems.Add(new ActionSequenceItem()
                    {
                        ExecuteAct = this.WriteNoiseMode,
                        FailedAct = onFailed,
                    });
                }
                else if (rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_Signal_Level))
                {
                    // Signal level replaces TLA here, so a TLA entry in the file would not queue
                    // anything for the frequency analyzer.
                    actionSequence.ActItems.Add(new ActionSequenceItem()
                    {
                        ExecuteAct = this.WriteSignalLevel,
                        FailedAct = onFailed,
                    });
                }
            }

            // Runs only after every queued step has succeeded, then deletes the file and reports
            // success.
            actionSequence.OnSuccessCompleted = () =>
            {
                this.DeleteRollBackFile();
                onWrote(
                    true,
                    new ExecuteActionCallbackArgs
                    {
                        HasCommunicatinError = false
                    });
            };
            actionSequence.Execute();
        }

        /// <summary>
        /// Request Sensor prognosis original value to device.
        /// </summary>
        /// <param name="onWrote">The execute action callback.</param>
        public void WriteSensorPrognosisOriginalValueToDevice(ExecuteActionCallback onWrote)
        {
            // Same structure as the other two sequences, with each of the five prognosis labels
            // mapped to its own write step.
            Action<ExecuteActionCallbackArgs> onFailed = (arg) =>
            {
                onWrote(false, arg);
            };
            var actionSequence = new ActionSequence();
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReleaseWriteProtect,
                FailedAct = onFailed,
            });
            actionSequence.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReleaseUserRole,
                FailedAct = onFailed,
            });

            foreach (RollbackParameter rBParameter in rollBackFileParameters)
            {
                // Unlike the noise, TLA and signal level writers, the prognosis writers have no
                // IsChanged check. Every matching entry in the file therefore results in a device
                // message.
                if (rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_Prediction_Period))
                {
                    actionSequence.ActItems.Add(new ActionSequenceItem()
                    {
                        ExecuteAct = this.WritePrognosisPeriod,
                        FailedAct = onFailed,
                    });
                }
                else if (rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_Prediction_Alarm_Time))
                {
                    actionSequence.ActItems.Add(new ActionSequenceItem()
                    {
                        ExecuteAct = this.WritePrognosisAlarmTime,
                        FailedAct = onFailed,
                    });
                }
                else if (rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_Prediction_Level))
                {
                    actionSequence.ActItems.Add(new ActionSequenceItem()
                    {
                        ExecuteAct = this.WritePrognosisLevel,
                        FailedAct = onFailed,
                    });
                }
                else if (rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_Prediction_Type))
                {
                    actionSequence.ActItems.Add(new ActionSequenceItem()
                    {
                        ExecuteAct = this.WritePrognosisType,
                        FailedAct = onFailed,
                    });
                }
                else if (rBParameter.ParameterName.Equals(Resources.Resources.Label_Rollback_Prediction_Select))
                {
                    actionSequence.ActItems.Add(new ActionSequenceItem()
                    {
                        ExecuteAct = this.WritePrognosisSelect,
                        FailedAct = onFailed,
                    });
                }
            }

            // On success the rollback file is deleted before the caller is told. A later
            // IsRollbackFileExist then returns false for this function.
            actionSequence.OnSuccessCompleted = () =>
            {
                this.DeleteRollBackFile();
                onWrote(
                    true,
                    new ExecuteActionCallbackArgs
                    {
                        HasCommunicatinError = false
                    });
            };
            actionSequence.Execute();
        }

        #region NotificationSetting Write

        /// <summary>
        /// Release Protect.
        /// </summary>
        /// <param name="onEntered">The execute action call back.</param>
        private void ReleaseWriteProtect(ExecuteActionCallback onEntered)
        {
            // Hands the sequence callback to the write-protect operator unchanged, so that
            // operator's result decides whether the sequence goes on.
            this.Context.WriteProtectOperator.ReleaseWriteProtect(onEntered);
        }

        /// <summary>
        /// Release Role.
        /// </summary>
        /// <param name="onEntered">The execute action call back.</param>
        private void ReleaseUserRole(ExecuteActionCallback onEntered)
        {
            // Same delegation for the user role, which runs as the second step of each sequence.
            this.Context.UserRoleOperations.ReleaseUserRole(onEntered);
        }

        /// <summary>
        /// Write Noise Mode.
        /// </summary>
        /// <param name="onWrote">The execute action call back.</param>
        protected virtual void WriteNoiseMode(ExecuteActionCallback onWrote)
        {
            // When neither the mode nor the ratio changed, nothing is sent and success is reported,
            // so the sequence goes on. The mode and the ratio are always sent together.
            if (this.NoiseBalanceMode.IsChanged || this.NoiseRatio.IsChanged)
            {
                // Both fields come from OriginalValue, which holds the value restored from the
                // rollback file, not the current Value.
                this.Context.ProcessMessage<WriteNoiseRatioInfoRequestMessage, WriteNoiseRatioInfoResponseMessage>(
                    new WriteNoiseRatioInfoRequestMessage
                    {
                        NoiseBalanceMode = this.NoiseBalanceMode.OriginalValue,
                        NoiseRatio = this.NoiseRatio.OriginalValue
                    },
                    (resp) => resp.ExecuteResponseCallBack(onWrote),
                    3);
            }
            else
            {
                onWrote.Invoke(true, null);
            }
        }

        /// <summary>
        /// Write TLA.
        /// </summary>
        /// <param name="onWrote">The execute action call back.</param>
        protected virtual void WriteTLA(ExecuteActionCallback onWrote)
        {
            // When TLA is unchanged, success is reported without a message, so a queued step never
            // stalls the sequence.
            if (this.TLA.IsChanged)
            {
                // Sends the original TLA loaded from the file. The response's
                // ExecuteResponseCallBack passes the outcome to the sequence.
                this.Context.ProcessMessage<WriteTLARequestMessage, WriteTLAResponseMessage>(
                    new WriteTLARequestMessage
                    {
                        TLAValue = this.TLA.OriginalValue
                    },
                    (resp) => resp.ExecuteResponseCallBack(onWrote),
                    3);
            }
            else
            {
                onWrote.Invoke(true, null);
            }
        }

        /// <summary>
        /// Write Signal Level.
        /// </summary>
        /// <param name="onWrote">The execute action call back.</param>
        protected virtual void WriteSignalLevel(ExecuteActionCallback onWrote)
        {
            // Skipped with a success report when the signal level is unchanged, as with TLA.
            if (this.SignalLevel.IsChanged)
            {
                // Sends the stored original signal level rather than the value currently shown.
                this.Context.ProcessMessage<WriteSignalLevelRequestMessage, WriteSignalLevelResponseMessage>(
                    new WriteSignalLevelRequestMessage
                    {
                        SignalLevel = this.SignalLevel.OriginalValue
                    },
                    (resp) => resp.ExecuteResponseCallBack(onWrote),
                    3);
            }
            else
            {
                onWrote.Invoke(true, null);
            }
        }

        /// <summary>
        /// Write Prognosis Period.
        /// </summary>
        /// <param name="onWrote">The execute action call back.</param>
        protected virtual void WritePrognosisPeriod(ExecuteActionCallback onWrote)
        {
            // Sent without an IsChanged check. The value is the ushort parsed from the file.
            this.Context.ProcessMessage<WritePrognosisPeriodRequestMessage, WritePrognosisPeriodResponseMessage>(
                new WritePrognosisPeriodRequestMessage
                {
                    PrognosisPeriodValue = this.PrognosisPeriod.OriginalValue
                },
                (resp) => resp.ExecuteResponseCallBack((r, args) =>
                {
                    onWrote.Invoke(r, args);
                }),
                3);
        }

        /// <summary>
        /// Write Prognosis AlarmTime.
        /// </summary>
        /// <param name="onWrote">The execute action call back.</param>
        protected virtual void WritePrognosisAlarmTime(ExecuteActionCallback onWrote)
        {
            // Sends the stored original alarm time, in the same way as the period.
            this.Context.ProcessMessage<WritePrognosisAlarmTimeRequestMessage, WritePrognosisAlarmTimeResponseMessage>(
                new WritePrognosisAlarmTimeRequestMessage
                {
                    PrognosisAlarmTimeValue = this.PrognosisAlarmTime.OriginalValue
                },
                (resp) => resp.ExecuteResponseCallBack((r, args) =>
                {
                    onWrote.Invoke(r, args);
                }),
                3);
        }

        /// <summary>
        /// Write Prognosis Level.
        /// </summary>
        /// <param name="onWrote">The execute action call back.</param>
        protected virtual void WritePrognosisLevel(ExecuteActionCallback onWrote)
        {
            // Reads the backing field instead of the property. Both refer to the same
            // VariableItem, so the sent value is the same.
            this.Context.ProcessMessage<WritePrognosisLevelRequestMessage, WritePrognosisLevelResponseMessage>(
                    new WritePrognosisLevelRequestMessage
                    {
                        PrognosisLevelValue = this.prognosisLevel.OriginalValue
                    },
                    (resp) => resp.ExecuteResponseCallBack((r, args) =>
                    {
                        onWrote.Invoke(r, args);
                    }),
                    3);
        }

        /// <summary>
        /// Write Prognosis Type.
        /// </summary>
        /// <param name="onWrote">The execute action call back.</param>
        protected virtual void WritePrognosisType(ExecuteActionCallback onWrote)
        {
            // The stored uint is cast to PrognosisTypeTypes and passed through ToMessageType to
            // build the request field.
            this.Context.ProcessMessage<WritePrognosisTypeRequestMessage, WritePrognosisTypeResponseMessage>(
                    new WritePrognosisTypeRequestMessage
                    {
                        PrognosisTypeType = ((PrognosisTypeTypes)this.PrognosisTypeItem.OriginalValue).ToMessageType()
                    },
                    (resp) => resp.ExecuteResponseCallBack(onWrote),
                    3);
        }

        /// <summary>
        /// Write Prognosis Select.
        /// </summary>
        /// <param name="onWritten">The execute action call back.</param>
        protected virtual void WritePrognosisSelect(ExecuteActionCallback onWritten)
        {
            // The selected type is cast to PrognosisSelectTypes and converted with ToMessageType
            // before sending.
            this.Context.ProcessMessage<WritePrognosisSelectRequestMessage, WritePrognosisSelectResponseMessage>(
                new WritePrognosisSelectRequestMessage
                {
                    PrognosisSelectType = ((PrognosisSelectTypes)this.CurrentPrognosisSelectedType.OriginalValue).ToMessageType(),
                },
                (resp) => resp.ExecuteResponseCallBack(onWritten),
                3);
        }

        #endregion

        /// <summary>
        /// Gets Rollback file path.
        /// </summary>
        public string FilePath
        {
            get
            {
                // The generic file name is used only when no started flag is set. Otherwise each
                // function has its own file, so saving one function's rollback does not touch
                // another's.
                string filename = Resources.Resources.RollbackFileName;
                if (this.IsStartedWaveMonitor)
                {
                    filename = Resources.Resources.RollbackFileName_WM;
                }
                else if (this.IsStartedFrequencyAnalyzer)
                {
                    filename = Resources.Resources.RollbackFileName_FA;
                }
                else if (this.IsStartedSensorPrediction)
                {
                    filename = Resources.Resources.RollbackFileName_SP;
                }

                // The path is rebuilt on every access from the current flags and Context. Changing
                // a flag between saving and reading therefore points to a different file.
                string strPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The folder begins with a backslash because it is joined to the personal folder
                // by plain string concatenation below, not by Path.Combine.
                string relativePath = @"\Welbetor\DTMs\VerificationTool\";
                // Context and Config are null-checked only here. A RelativePath such as "ToolA"
                // becomes a subfolder of the fixed folder. If RelativePath were rooted,
                // Path.Combine would return it alone and the fixed folder would be dropped.
                if (this.Context != null && this.Context.Config != null && this.Context.Config.RelativePath != null)
                {
                    string tmpRelativePath = this.Context.Config.RelativePath;
                    relativePath = Path.Combine(@"\Welbetor\DTMs\VerificationTool\", tmpRelativePath);
                }
                // Every file operation in this class uses whatever FilePathUtility.GetFilePath
                // returns for this folder and file name.
                return FilePathUtility.GetFilePath(strPath + relativePath, filename);
            }
        }

        /// <summary>
        /// Check the rollback file existing or not.
        /// </summary>
        /// <returns>true or false.</returns>
        public bool IsRollbackFileExist()
        {
            bool fileExist = false;
            try
            {
                // A missing folder is created here as a side effect. WriteRollBackParameterToFile
                // calls this method before appending, and FileMode.Append can create a file but
                // not its folder.
                string directoryPath = Path.GetDirectoryName(this.FilePath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                // FilePath is computed a second time here, with the same flags as the folder
                // lookup above.
                if (File.Exists(this.FilePath))
                {
                    fileExist = true;
                }
            }
            catch (Exception)
            {
            }

            // Any exception, including one from creating the folder, leaves the result false.
            // Callers cannot tell a failure from a missing file.
            return fileExist;
        }

        /// <summary>
        /// Get File Latest Write Time
        /// </summary>
        /// <returns>File Latest Write Time</returns>
        public DateTime GetFileLastWriteTime()
        {
            // DateTime.MinValue is returned only when FilePath is null. FileInfo does not throw
            // for a missing file, and its LastWriteTime then yields a fixed early default time.
            if (this.FilePath != null)
            {
                FileInfo fileInfo = new FileInfo(this.FilePath);

                return fileInfo.LastWriteTime;
            }

            return DateTime.MinValue;
        }


        /// <summary>
        /// Write Current RollBackParameter Info To File
        /// </summary>
        public void WriteRollBackParameterToFile()
        {
            List<RollbackParameter> rollBackParameters = new List<RollbackParameter>();

            // Rows come from CreateConfigInfo, so only the changed items of the started function
            // are saved. Each is stored as its display label and its original value text.
            List<DisplayInfo> msgBoxListItems = this.CreateConfigInfo();
            if (msgBoxListItems != null && msgBoxListItems.Count > 0)
            {
                foreach (DisplayInfo dItem in msgBoxListItems)
                {
                    RollbackParameter rBParameter = new RollbackParameter();
                    rBParameter.ParameterName = dItem.Label;
                    rBParameter.OriginalValue = dItem.OriginalValue;
                    rollBackParameters.Add(rBParameter);
                }
            }

            // IsRollbackFileExist is evaluated first, which also creates the folder needed by the
            // append below. The old file is deleted only when there is something new to write, so
            // an empty list leaves an existing file untouched.
            if (this.IsRollbackFileExist() && rollBackParameters.Count > 0)
            {
                this.DeleteRollBackFile();
            }

            // Appending after the delete leaves the file holding exactly the new pairs.
            // WriteBinaryFile empties rollBackParameters as part of writing.
            this.WriteBinaryFile(rollBackParameters);
        }

        /// <summary>
        /// Write Binary File
        /// </summary>
        /// <param name="rBParemeter">Roll Back Paremeter</param>
        private void WriteBinaryFile(RollbackParameter rBParemeter)
        {
            try
            {
                // Appends one name/value pair in the same format as the list overload. An
                // exception leaves whatever was written and is swallowed.
                FileStream fileStream = new FileStream(this.FilePath, FileMode.Append);
                BinaryWriter binaryWriter = new BinaryWriter(fileStream);

                // BinaryWriter.Write(string) writes a 7-bit-encoded length and then UTF-8 bytes,
                // so "TLA" becomes one length byte, 3, followed by three bytes.
                // BinaryReader.ReadString in ReadBinaryFile expects exactly this.
                binaryWriter.Write(rBParemeter.ParameterName);
                binaryWriter.Write(rBParemeter.OriginalValue);

                binaryWriter.Flush();
                binaryWriter.Close();

                fileStream.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Write Binary File
        /// </summary>
        /// <param name="rollBackParemeters">Roll Back Paremeter</param>
        public void WriteBinaryFile(List<RollbackParameter> rollBackParemeters)
        {
            try
            {
                // The body clears the list after one pass, so it runs once for a non-empty list
                // and not at all for an empty one. The caller's list is empty afterwards. If an
                // exception is thrown, Clear is skipped and the list keeps its items.
                while (rollBackParemeters.Count > 0)
                {
                    using (FileStream fileStream = new FileStream(this.FilePath, FileMode.Append))
                    {
                        using (BinaryWriter binaryWriter = new BinaryWriter(fileStream))
                        {
                            // Pairs are written name first, then value, in list order.
                            // ReadBinaryFile reads them back in that order.
                            foreach (RollbackParameter item in rollBackParemeters)
                            {
                                binaryWriter.Write(item.ParameterName);
                                binaryWriter.Write(item.OriginalValue);
                                binaryWriter.Flush();
                            }

                            binaryWriter.Close();
                        }

                        fileStream.Flush();
                        fileStream.Close();

                        // The list itself is the lock object, and the lock covers only the Clear.
                        lock (rollBackParemeters)
                        {
                            rollBackParemeters.Clear();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        ///  Read RollBack File.
        /// </summary>
        public void ReadRollBackParameters()
        {
            // Replaces rollBackFileParameters with the file contents. The result is null when the
            // file is missing or a read error other than end of stream occurs, and
            // WriteOriginalValueToDevice checks for both null and empty.
            rollBackFileParameters = ReadBinaryFile();
            if (rollBackFileParameters != null && rollBackFileParameters.Count > 0)
            {
                // Must run after a started flag is set, since FilePath and the label mapping
                // depend on it. Parse errors from a malformed value are not caught here and reach
                // the caller.
                GetParameterValueFromRollBackBinaryFile(rollBackFileParameters);
            }
        }


        /// <summary>
        /// Read Binary File
        /// </summary>
        /// <returns>RollBack Paremeters</returns>
        private List<RollbackParameter> ReadBinaryFile()
        {
            // If opening the file throws, the outer catch leaves this list empty. The caller then
            // gets an empty list rather than null.
            List<RollbackParameter> rbParameters = new List<RollbackParameter>();

            if (File.Exists(this.FilePath))
            {
                try
                {
                    using (FileStream fileStream = new FileStream(this.FilePath, FileMode.Open, FileAccess.Read))
                    {
                        using (BinaryReader binaryReader = new BinaryReader(fileStream))
                        {
                            try
                            {
                                // The loop has no count. It stops only when ReadString throws
                                // EndOfStreamException, which is the normal way out.
                                while (true)
                                {
                                    RollbackParameter rBParameter = new RollbackParameter();
                                    rBParameter.ParameterName = binaryReader.ReadString();
                                    // If the file ends after a name but before its value, the
                                    // exception comes before Add, so the incomplete pair is
                                    // dropped.
                                    rBParameter.OriginalValue = binaryReader.ReadString();
                                    rbParameters.Add(rBParameter);
                                    rBParameter = null;
                                }
                            }
                            catch (EndOfStreamException)
                            {
                                //do nothing
                            }
                            catch (Exception)
                            {
                                // Any other read error discards all pairs read so far and returns
                                // null.
                                rbParameters = null;
                            }
                            finally
                            {
                                binaryReader.Close();
                                fileStream.Close();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                // A missing file yields null, which differs from the empty list returned after a
                // failed open.
                return null;
            }

            return rbParameters;
        }

        /// <summary>
        /// Get Mapping RollBackParameter Value From RollBack BinaryFile
        /// </summary>
        /// <param name="rBFileParameters">RollBack FileParameters</param>
        private void GetParameterValueFromRollBackBinaryFile(List<RollbackParameter> rBFileParameters)
        {
            // Only labels belonging to the started function are applied, and others in the file
            // are skipped. Values set here become the OriginalValue that the write steps send.
            if (this.IsStartedWaveMonitor)
            {
                foreach (RollbackParameter rBItem in rBFileParameters)
                {
                    if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_Noise_Balance_Mode))
                    {
                        // The numeric text saved by the config rows is parsed as uint and cast
                        // back to the enum, reversing the (uint) cast used when saving.
                        this.NoiseBalanceMode.OriginalValue = ((NoiseBalanceModes)uint.Parse(rBItem.OriginalValue));
                    }
                    else if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_Noise_Ratio))
                    {
                        // float.Parse uses the current culture, as ToString("F2") did when the
                        // value was saved.
                        this.NoiseRatio.OriginalValue = float.Parse(rBItem.OriginalValue);
                    }
                    else if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_TLA))
                    {
                        this.TLA.OriginalValue = float.Parse(rBItem.OriginalValue);
                    }
                }
            }
            else if (this.IsStartedFrequencyAnalyzer)
            {
                foreach (RollbackParameter rBItem in rBFileParameters)
                {
                    if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_Noise_Balance_Mode))
                    {
                        this.NoiseBalanceMode.OriginalValue = ((NoiseBalanceModes)uint.Parse(rBItem.OriginalValue));
                    }
                    else if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_Noise_Ratio))
                    {
                        this.NoiseRatio.OriginalValue = float.Parse(rBItem.OriginalValue);
                    }
                    else if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_Signal_Level))
                    {
                        this.SignalLevel.OriginalValue = float.Parse(rBItem.OriginalValue);
                    }
                }
            }
            else if (this.IsStartedSensorPrediction)
            {
                foreach (RollbackParameter rBItem in rBFileParameters)
                {
                    if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_Prediction_Period))
                    {
                        // ushort.Parse throws for text above 65535 or below zero, and that
                        // exception leaves this method.
                        this.PrognosisPeriod.OriginalValue = ushort.Parse(rBItem.OriginalValue);
                    }
                    else if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_Prediction_Alarm_Time))
                    {
                        this.PrognosisAlarmTime.OriginalValue = ushort.Parse(rBItem.OriginalValue);
                    }
                    else if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_Prediction_Level))
                    {
                        this.PrognosisLevel.OriginalValue = float.Parse(rBItem.OriginalValue);
                    }
                    else if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_Prediction_Type))
                    {
                        // Stays a raw uint here. The enum cast happens only in WritePrognosisType.
                        this.PrognosisTypeItem.OriginalValue = uint.Parse(rBItem.OriginalValue);
                    }
                    else if (rBItem.ParameterName.Equals(Resources.Resources.Label_Rollback_Prediction_Select))
                    {
                        this.CurrentPrognosisSelectedType.OriginalValue = uint.Parse(rBItem.OriginalValue);
                    }
                }
            }
        }

        /// <summary>
        /// Delete RollBack File.
        /// </summary>
        public void DeleteRollBackFile()
        {
            try
            {
                // File.Delete does not throw for a missing file, so the catch below handles
                // failures such as a locked file or denied access.
                if (File.Exists(this.FilePath))
                {
                    File.Delete(this.FilePath);
                }
            }
            catch 
            {
                // On failure the user is shown the rollback file error and the UI is asked to
                // close. Context must be non-null here, unlike in FilePath.
                this.Context.UIFrame.ShowMessageBox(Resources.Resources.Rollback_File_Error);
                this.Context.UIFrame.SendCloseRequest();
            }
        }

    }
}
