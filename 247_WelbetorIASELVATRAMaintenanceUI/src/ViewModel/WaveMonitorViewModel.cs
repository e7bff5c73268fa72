/*
 * Drives an abstract waveform monitor page: it owns the TLA, wave data and sensor data view
 * models, builds the zero tuning view model on demand, and lists them together with the base
 * class's DevInfo, NoiseRatio and latch view models as ViewFragments. Device work runs as
 * ActionSequence chains. A latch execute writes the latch switch and latch exe, then UpdateDatas
 * reads wave and sensor data and sets HasWaveData, which OnSave requires before it writes a CSV
 * file. When the function closes, the zero tuning handler is removed and every fragment is
 * disposed.
 */
namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    using System;
    using System.Collections.Generic;
    using Welbetor.IA.Device.AdvFunc.UI;
    using Welbetor.IA.Device.AdvFunc.UI.Model;
    using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
    using Welbetor.IA.SELVATRA.Maintenance.Resources;
    using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
    using LatchSwitchTypes = Welbetor.IA.SELVATRA.Maintenance.UI.Model.LatchSwitchTypes;

    /// <summary>
    /// Wave Monitor View Model Class.
    /// </summary>
    public abstract class WaveMonitorViewModel : MaintenanceBaseViewModel
    {
        #region Private Fields

        /// <summary>
        /// Created with the instance so the constructor can assign its DataSource straight away.
        /// </summary>
        private TLAViewModel tLA = new TLAViewModel();

        private WaveDataViewModel waveData = new WaveDataViewModel();

        /// <summary>
        /// Declared as the base SensorDataViewModel but holds the waveform monitor specific
        /// subtype.
        /// </summary>
        private SensorDataViewModel sensorData = new WaveformMonitorSensorDataViewModel();

        /// <summary>
        /// Stays null until the TuneatZero getter is first read; the closing handler checks this
        /// field so it only unsubscribes when an instance exists.
        /// </summary>
        private TuneatZeroViewModel tuneatZero;

        /// <summary>
        /// Built once, on the first read of ViewFragments, and then reused.
        /// </summary>
        private List<ComponentViewModelBase> viewFragments;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WaveMonitorViewModel"/> class.
        /// </summary>
        public WaveMonitorViewModel()
        {
            // DevInfo and NoiseRatio come from the base class, whose constructor has already run,
            // so they can be given data sources here.
            this.DevInfo.DataSource = new DeviceInfoData();
            this.TLA.DataSource = new TLAData();
            this.NoiseRatio.DataSource = new AutoManulNoiseRatioData();
            this.WaveData.DataSource = new MonitorWaveData();
            // Reads flow velocity but not the noise ratio, which matches OnSave writing
            // OutputFlowVelocity = true and OutputLatchNoiseRatio = false.
            this.SensorData.DataSource = new SensorData()
            {
                ToReadFlowVelocity = true,
                ToReadNoiseRatio = false
            };
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// Gets TLA View Model.
        /// </summary>
        public TLAViewModel TLA
        {
            get
            {
                return this.tLA;
            }
        }

        /// <summary>
        /// Gets Tuneat Zero View Model.
        /// </summary>
        public TuneatZeroViewModel TuneatZero
        {
            get
            {
                // Creating and subscribing in the same branch attaches OnTuningAtZeroCompleted
                // only once, because later reads return the cached instance.
                if (this.tuneatZero == null)
                {
                    this.tuneatZero = new TuneatZeroViewModel();
                    this.tuneatZero.ReReadInitInfomationEventHandler += this.OnTuningAtZeroCompleted;
                }

                return this.tuneatZero;
            }
        }

        /// <summary>
        /// A callback triggered when zero tuning completed.
        /// </summary>
        protected void OnTuningAtZeroCompleted(object sender, EventArgs e)
        {
            // Runs a one-item sequence: ReReadInitInformation refreshes TLA and noise ratio,
            // OnReadInitInformationFailed handles a failure, and only the success path clears
            // IsBusy.
            new ActionSequence
            {
                ActItems =
                {
                    new ActionSequenceItem
                    {
                        ExecuteAct = this.ReReadInitInformation,
                        FailedAct = this.OnReadInitInformationFailed,
                    }
                },
                OnSuccessCompleted = () => 
                {
                    this.Context.IsBusy = false;
                },
            }
            .Execute();
        }

        /// <summary>
        /// Gets the data source of WaveData data area
        /// </summary>
        public WaveDataViewModel WaveData
        {
            get
            {
                return this.waveData;
            }

            set
            {
                this.waveData = value;
                this.RaisePropertyChanged("WaveData");
            }
        }

        /// <summary>
        /// Gets the data source of SensorData data area
        /// </summary>
        public SensorDataViewModel SensorData
        {
            get
            {
                return this.sensorData;
            }
        }

        /// <summary>
        /// Gets the list of ComponentViewModel
        /// </summary>
        public override List<ComponentViewModelBase> ViewFragments
        {
            get
            {
                if (this.viewFragments == null)
                {
                    // Reading TuneatZero here creates the zero tuning view model, so building this
                    // list also subscribes its re-read handler.
                    this.viewFragments = new List<ComponentViewModelBase>
                    {
                        this.DevInfo,
                        this.LatchExe,
                        this.LatchSwitch,
                        this.TLA,
                        this.NoiseRatio,
                        this.TuneatZero,
                        this.WaveData,
                        this.SensorData
                    };
                }

                return this.viewFragments;
            }
        }
        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// A handler to be called when Latch Exe button is clicked.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// Event Arguments.
        /// </param>
        protected override void OnLatchExecute(object sender, EventArgs e)
        {
            // The selection is forced to LATCH_NOW before anything is written, so
            // WriteLatchSwitchLatest runs against that item.
            this.Context.IsBusy = true;
            this.LatchSwitch.SelectedAmpLatchItem = this.LatchSwitch.AmpLatchItems.Find(r => r.ItemValue == LatchSwitchTypes.LATCH_NOW);
            var actionSequence = new ActionSequence();
            // Pre-operations are queued first, then the latch switch write, then the latch exe
            // write; each failure reports its own resource message through OnActionFailed.
            actionSequence.ActItems.AddRange(this.Context.WritePreOperations);
            actionSequence.ActItems.Add(new ActionSequenceItem
            {
                ExecuteAct = callback =>
                {
                    this.LatchSwitch.WriteLatchSwitchLatest(callback);
                },
                FailedAct = args =>
                {
                    this.OnActionFailed(args, Resources.ErrorMsg_FailedToSetLatchSwitch);
                },
            });
            actionSequence.ActItems.Add(new ActionSequenceItem
            {
                ExecuteAct = callback =>
                {
                    this.LatchExe.WritetLatchExe(callback);
                },
                FailedAct = args =>
                {
                    this.OnActionFailed(args, Resources.ErrorMsg_FailedToSetLatchExe);
                },
            });
            actionSequence.OnSuccessCompleted = () =>
            {
                // Data is re-read only after every queued write has succeeded.
                this.UpdateDatas();
            };
            actionSequence.Execute();
        }

        /// <summary>
        /// A handler to be called when AMP Latch Switch is changed
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// Event Arguments.
        /// </param>
        protected override void OnRefreshLatchSwitch(object sender, EventArgs e)
        {
            // Any latch type other than LATCH_NOW is written to the device and followed by a data
            // re-read, with IsBusy set for the duration.
            if (this.LatchSwitch.SelectedAmpLatchItem.ItemValue != LatchSwitchTypes.LATCH_NOW)
            {
                this.Context.IsBusy = true;
                var actionSequence = new ActionSequence();
                actionSequence.ActItems.AddRange(this.Context.WritePreOperations);
                actionSequence.ActItems.Add(new ActionSequenceItem
                {
                    ExecuteAct = callback =>
                    {
                        this.LatchSwitch.WriteLatchSwitch(callback);
                    },
                    FailedAct = args =>
                    {
                        this.OnActionFailed(args, Resources.ErrorMsg_FailedToSetLatchSwitch);
                    },
                });
                actionSequence.OnSuccessCompleted = () =>
                {
                    this.UpdateDatas();
                };
                actionSequence.Execute();
            }
            else
            {
                // For LATCH_NOW nothing is sent. The selection is recorded as the written type,
                // both wave point lists and the sensor display are cleared, and HasWaveData is set
                // to false, so OnSave does nothing until the next successful UpdateDatas.
                this.LatchSwitch.WroteLatchSwitchTypes = this.LatchSwitch.SelectedAmpLatchItem.ItemValue;
                this.LatchSwitch.CheckSelectedAmpLatchItemStatus();
                this.WaveData.PDataPoints = new List<KeyValuePair<int, double>>();
                this.WaveData.TP2DataPoints = new List<KeyValuePair<int, double>>();
                this.HasWaveData = false;
                this.SensorData.ClearDisplayContent();
            }
        }

        /// <summary>
        /// Updates Datas.
        /// </summary>
        private void UpdateDatas()
        {
            // Wave data is read first and sensor data second, each through its own DataUpdater and
            // each with its own failure message.
            this.Context.IsBusy = true;
            var actionSequence = new ActionSequence();
            actionSequence.ActItems.Add(new ActionSequenceItem
            {
                ExecuteAct = callback =>
                {
                    this.WaveData.DataUpdater.Update(this.Context, callback);
                },
                FailedAct = args =>
                {
                    this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData);
                },
            });
            actionSequence.ActItems.Add(new ActionSequenceItem
            {
                ExecuteAct = callback =>
                {
                    this.SensorData.DataUpdater.Update(this.Context, callback);
                },
                FailedAct = args =>
                {
                    this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateSensorData);
                },
            });
            try
            {
                actionSequence.OnSuccessCompleted = () =>
                {
                    this.Context.IsBusy = false;
                    // HasWaveData becomes true only when both reads succeed; that flag gates
                    // OnSave.
                    this.HasWaveData = true;
                };
            }
            catch (Exception)
            {
                this.Context.IsBusy = false;
            }
            
            // Execution starts only after both items and the success callback are in place.
            actionSequence.Execute();
        }

        /// <summary>
        /// Save Wave Data
        /// </summary>
        /// <param name="parameter">The File path</param>
        protected override void OnSave(object parameter)
        {
            // With no wave data, the method returns without opening a dialog.
            if (this.HasWaveData)
            {
                var dataFile = new WaveformMonitorDataFile() { OutputFlowVelocity = true, OutputLatchNoiseRatio = false };
                this.GetWaveData(ref dataFile);
                var filePath = string.Empty;
                // SaveToCSV runs only when SaveFileDialog returns true, with the chosen path in
                // filePath. A failed save shows the resource prefix followed by the file's own
                // ErrorMessage.
                if (dataFile.SaveFileDialog(out filePath))
                {
                    if (!dataFile.SaveToCSV(filePath))
                    {
                        var errorMessgae = Resources.ErrorMsg_FailedToSaveCSVFile + dataFile.ErrorMessage;
                        this.Context.UIFrame.ShowMessageBox(errorMessgae);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the wave data
        /// </summary>
        /// <param name="dataFile">SaveData file</param>
        private void GetWaveData(ref WaveformMonitorDataFile dataFile)
        {
            // Copies the current values from each data source onto the file object; the values
            // saved are the ones present at the moment Save is pressed.
            dataFile.DeviceInformations = this.DevInfo.DataSource.DevicenInfos;
            dataFile.IsIntegral = this.DevInfo.DataSource.IsIntegral;
            // Uses WroteLatchSwitchTypes, the last type written or recorded for LATCH_NOW, rather
            // than the current combo selection.
            dataFile.LatchSwitchType = this.LatchSwitch.WroteLatchSwitchTypes;
            dataFile.TLAValue = this.TLA.DataSource.TLAValue;
            dataFile.NoiseBalanceMode = this.NoiseRatio.DataSource.NoiseBalanceMode;
            // Stores the ratio that belongs to the active mode. For example, with
            // NoiseBalanceModes.Auto, NoiseRatioAuto is saved; in any other mode, NoiseRaitoManual
            // is saved.
            dataFile.NoiseRatio = this.NoiseRatio.DataSource.NoiseBalanceMode == NoiseBalanceModes.Auto
                                      ? this.NoiseRatio.DataSource.NoiseRatioAuto
                                      : this.NoiseRatio.DataSource.NoiseRaitoManual;
            dataFile.VortexFrequency = this.SensorData.DataSource.VortexFrequency;
            dataFile.FlowVelocity = this.SensorData.DataSource.FlowVelocity;
            dataFile.LatchNoiseRatio = this.SensorData.DataSource.LatchNoiseRatio;
            dataFile.AlarmNo = this.SensorData.DataSource.AlarmNo;
            dataFile.DateAndTime = this.SensorData.DataSource.DateAndTime;
            dataFile.OperationTime = this.SensorData.DataSource.OperationTime;
            dataFile.LatchSamplingFrequency = this.WaveData.DataSource.LatchSamplingFrequency;
            dataFile.TP2Wave = this.WaveData.DataSource.TP2Wave;
            dataFile.PWave = this.WaveData.DataSource.PWave;
        }

        /// <summary>
        /// Re-reads the TLA and noise ratio information after tuning at zero.
        /// </summary>
        /// <param name="onEntered">
        /// Complete Handler after Re-read.
        /// </param>
        private void ReReadInitInformation(ExecuteActionCallback onEntered)
        {
            // The TLA is read first, and the noise ratio is read only if that succeeds. onEntered
            // is called exactly once, with the result of whichever step ended the chain.
            this.TLA.DataSource.Update(this.Context, (r2, arg2) =>
            {
                if (r2)
                {
                    // Read values are copied into Context.Parameters before the display change
                    // status is checked, so the check compares against the refreshed parameter.
                    this.Context.Parameters.TLA.Value = this.TLA.DataSource.TLAValue;
                    this.TLA.CheckTLADisplayValueChangeStatus();
                    this.NoiseRatio.DataSource.Update(this.Context, (r3, arg3) =>
                    {
                        if (r3)
                        {
                            // Both the mode and the ratio are stored, keeping Context.Parameters
                            // consistent with the re-read noise ratio data.
                            this.Context.Parameters.NoiseBalanceMode.Value = this.NoiseRatio.DataSource.NoiseBalanceMode;
                            this.Context.Parameters.NoiseRatio.Value = this.NoiseRatio.DataSource.NoiseRatio;
                            this.NoiseRatio.CheckNoiseRatioDisplayChangeStatus();
                        }

                        onEntered(r3, arg3);
                    });
                }
                else
                {
                    onEntered(r2, arg2);
                }
            });
        }

        /// <summary>
        /// Handles a failure while re-reading the initial information.
        /// </summary>
        /// <param name="args">
        /// The failure arguments.
        /// </param>
        private void OnReadInitInformationFailed(ExecuteActionCallbackArgs args)
        {
            // Both branches call OnCommunicationHasError, so every failure in the re-read is
            // treated as a communication error.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                this.OnCommunicationHasError();
            }
        }

        #endregion Protected Methods

        /// <summary>
        /// This method will be called before operation page exits, subscribe exits event.
        /// </summary>
        public override void DelegateExitEventOperation()
        {
            // Each call adds another FunctionClosing handler. When it fires, reading ViewFragments
            // builds the list if needed, and that creates TuneatZero, so the field check that
            // follows always finds an instance to unsubscribe before the fragments are disposed.
            this.Context.FunctionClosing += (sc, ec) =>
            {
                if (this.ViewFragments != null)
                {
                    if (this.tuneatZero != null)
                    {
                        this.tuneatZero.ReReadInitInfomationEventHandler -= this.OnTuningAtZeroCompleted;
                    }

                    // Call the clean up of Resource release code in view model.
                    if (this.ViewFragments != null)
                    {
                        foreach (var vm in this.ViewFragments)
                        {
                            // Disposes every fragment in the list, including the base class's
                            // DevInfo, NoiseRatio and latch view models.
                            vm.Dispose();
                        }
                    }
                }
            };
        }
    }
}
