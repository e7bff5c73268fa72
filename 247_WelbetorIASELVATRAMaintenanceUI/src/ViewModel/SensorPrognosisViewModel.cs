/*
 * Abstract view model for a sensor prognosis maintenance screen that talks to a device through
 * Context. It creates its child view models for execution, selection, type, period, level and
 * alarm time on first use and subscribes to their events, and it owns the graph-data and
 * sensor-data view models. User actions write a setting to the device in an ActionSequence that
 * begins with Context.WritePreOperations; the success handler then reloads logging, prognosis and
 * sensor data and redraws the level and alarm-time marker lines. A System.Threading.Timer, started
 * after a run, reloads the data on the UI thread unless Context.IsBusy or IsSavingToCSV is set.
 * Saving to CSV switches the device selection through five signals, reads logging data for each,
 * and then writes the earlier selection back.
 */
namespace Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Welbetor.IA.Device.AdvFunc.UI.Extensions;
    using Welbetor.IA.Device.AdvFunc.UI.Model;
    using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
    using Welbetor.IA.SELVATRA.Maintenance.Resources;
    using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
    using Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel;
    using PrognosisSelectTypes = Welbetor.IA.SELVATRA.Maintenance.UI.Model.PrognosisSelectTypes;

    /// <summary>
    /// SensorPrognosis viewmodel.
    /// </summary>
    public abstract class SensorPrognosisViewModel : MaintenanceBaseViewModel
    {
        #region Field

        /// <summary>
        /// Prognosis execute viewmodel.
        /// </summary>
        private PrognosisExecuteViewModel prognosisExecuteVM;

        /// <summary>
        /// Prognosis select viewmodel.
        /// </summary>
        private PrognosisSelectViewModel prognosisSelectVM;

        /// <summary>
        /// Prognosis type viewmodel.
        /// </summary>
        private PrognosisTypeViewModel prognosisTypeVM;

        /// <summary>
        /// Prognosis Period viewmodel.
        /// </summary>
        private PrognosisPeriodViewModel prognosisPeriodVM;

        /// <summary>
        /// Prognosis Level viewmodel.
        /// </summary>
        private PrognosisLevelViewModel prognosisLevelVM;

        /// <summary>
        /// Prognosis alarm time viewmodel.
        /// </summary>
        private PrognosisAlarmTimeViewModel prognosisAlarmTimeVM;

        /// <summary>
        /// Prognosis data viewmodel.
        /// </summary>
        private SensorPrognosisDataViewModel prognosisData = new SensorPrognosisDataViewModel();

        /// <summary>
        /// Prognosis sensordata viewmodel.
        /// </summary>
        private SensorPrognosisSensorDataViewModel sensorData = new SensorPrognosisSensorDataViewModel();

        /// <summary>
        /// viewFragments.
        /// </summary>
        private List<ComponentViewModelBase> viewFragments;

        /// <summary>
        /// the flag of SavingToCSV.
        /// </summary>
        private bool isSavingToCSV = false;

        /// <summary>
        /// Current Logging Data coef.
        /// </summary>
        private float currentLoggingDataCoef;

        /// <summary>
        /// Current logging data.
        /// </summary>
        private List<uint> currentLoggindDatas;

        /// <summary>
        /// Signal A logging data coef.
        /// </summary>
        private float signalALoggingDataCoef = 0;

        /// <summary>
        /// Signal A logging datas.
        /// </summary>
        private List<uint> signalALoggindDatas = null;

        /// <summary>
        /// Signal B logging data coef.
        /// </summary>
        private float signalBLoggingDataCoef = 0;

        /// <summary>
        /// Signal B logging datas.
        /// </summary>
        private List<uint> signalBLoggindDatas = null;

        /// <summary>
        /// Signal C logging data coef.
        /// </summary>
        private float signalCLoggingDataCoef = 0;

        /// <summary>
        /// Signal C logging datas.
        /// </summary>
        private List<uint> signalCLoggindDatas = null;

        /// <summary>
        /// X1 logging data coef.
        /// </summary>
        private float x1LoggingDataCoef = 0;

        /// <summary>
        /// X1 logging datas.
        /// </summary>
        private List<uint> x1LoggindDatas = null;

        /// <summary>
        /// X2 logging data coef.
        /// </summary>
        private float x2LoggingDataCoef = 0;

        /// <summary>
        /// X2 logging datas.
        /// </summary>
        private List<uint> x2LoggindDatas = null;

        /// <summary>
        /// Current write type.
        /// </summary>
        private PrognosisSelectTypes currentWritePrognosisselectType = PrognosisSelectTypes.NOT_Selected;

        /// <summary>
        /// Roll back select type.
        /// </summary>
        private PrognosisSelectTypes rollbackWritePrognosisselectType = PrognosisSelectTypes.NOT_Selected;

        /// <summary>
        /// timed to refresh wave data.
        /// </summary>
        private System.Threading.Timer refreshGraphDataTimer;

        /// <summary>
        /// Timed refresh Period.
        /// </summary>
        private ushort timedRefreshPeriod = 10; 
        #endregion

        #region Constructor

        /// <summary>
        /// Prognosis viewmodel constructor.
        /// </summary>
        public SensorPrognosisViewModel()
            : base()
        {
            // Each child view-model property creates its instance on first access and subscribes
            // the matching handler of this class, so these assignments also wire up every event.
            // DevInfo comes from the base class.
            this.DevInfo.DataSource = new Welbetor.IA.SELVATRA.Maintenance.UI.Model.DeviceInfoData();
            this.PrognosisExecuteVM.DataSource = new PrognosisExecutionData();
            this.PrognosisSelectVM.DataSource = new PrognosisSelectData();
            this.PrognosisPeriodVM.DataSource = new PrognosisPeriodData();
            this.PrognosisLevelVM.DataSource = new PrognosisLevelData();
            this.PrognosisTypeVM.DataSource = new PrognosisTypeData();
            this.PrognosisAlarmTimeVM.DataSource = new PrognosisAlarmTimeData();
            this.PrognosisData.LoggingDataSource = new SensorLoggingData();
            this.PrognosisData.PrognosisDataSource = new SensorPrognosisData();
            this.SensorData.PrognosisloggingSensordataSource = new PrognosisLoggingSensorData();
            this.SensorData.PrognosisSensordataSource = new PrognosisSensorData();
        }

        #endregion

        #region Property

        #region viewFragments

        /// <summary>
        /// Gets PrognosisExecuteVM.
        /// </summary>
        public PrognosisExecuteViewModel PrognosisExecuteVM
        {
            // Created on first access. The same getter also adds OnPrognosisExecute, so that
            // subscription happens exactly once, when the instance is created.
            get
            {
                if (this.prognosisExecuteVM == null)
                {
                    this.prognosisExecuteVM = new PrognosisExecuteViewModel();
                    // DelegateExitEventOperation removes this subscription when the function
                    // closes.
                    this.prognosisExecuteVM.ExecuteEventHandler += this.OnPrognosisExecute;
                }

                return this.prognosisExecuteVM;
            }
        }

        /// <summary>
        /// Gets PrognosisSelectVM.
        /// </summary>
        public PrognosisSelectViewModel PrognosisSelectVM
        {
            // Created on first access. Selection changes are routed to OnPrognosisSelectChange,
            // which writes the new selection to the device.
            get
            {
                if (this.prognosisSelectVM == null)
                {
                    this.prognosisSelectVM = new PrognosisSelectViewModel();
                    this.prognosisSelectVM.PrognosisSelectChangeEventHandler += this.OnPrognosisSelectChange;
                }

                return this.prognosisSelectVM;
            }
        }

        /// <summary>
        /// Gets PrognosisTypeVM.
        /// </summary>
        public PrognosisTypeViewModel PrognosisTypeVM
        {
            // Created on first access. Its refresh event goes to OnRefreshPrognosisType, which
            // writes the type and then reloads the curves.
            get
            {
                if (this.prognosisTypeVM == null)
                {
                    this.prognosisTypeVM = new PrognosisTypeViewModel();
                    this.prognosisTypeVM.RefreshEventHandler += this.OnRefreshPrognosisType;
                }

                return this.prognosisTypeVM;
            }
        }

        /// <summary>
        /// Gets Prognosis Period VM.
        /// </summary>
        public PrognosisPeriodViewModel PrognosisPeriodVM
        {
            // Created on first access. A period set by the user goes to OnRefreshAxisPreriod,
            // which changes the timer interval and moves the alarm-time line.
            get
            {
                if (this.prognosisPeriodVM == null)
                {
                    this.prognosisPeriodVM = new PrognosisPeriodViewModel();
                    this.prognosisPeriodVM.PeriodSetEventHandler += this.OnRefreshAxisPreriod;
                }

                return this.prognosisPeriodVM;
            }
        }

        /// <summary>
        /// RefreshGraphXYLine.
        /// </summary>
        private void RefreshGraphXYLine()
        {
            // IsBusy stays true until the reload below finishes or until the early return for no
            // selection. It also stops timer ticks from starting a competing refresh.
            this.Context.IsBusy = true;
            // This check reads the selection held in the select view model. RefreshSensorData
            // later checks the value stored in Context.Parameters instead.
            if (this.PrognosisSelectVM.PrognosisSelectedItem.ItemValue == PrognosisSelectTypes.NOT_Selected)
            {
                this.ClearPrognosisGraphSensorData();
                this.Context.IsBusy = false;
                return;
            }

            //// Wait for writing Period completed.
            System.Threading.Thread.Sleep(1000);
            // Old sensor readouts are cleared first so that stale values are not shown while the
            // reload runs.
            this.SensorData.ClearSensorDatas();
            // RefreshSensorData gets the sequence callback here, so it reports its result through
            // that callback and does not clear IsBusy itself.
            ActionSequence refreshSensorData = new ActionSequence()
            {
                ActItems =
                                                {
                                                    new ActionSequenceItem()
                                                    {
                                                        ExecuteAct = this.RefreshSensorData,
                                                        FailedAct = this.OnCommonRefreshFailed
                                                    }
                                                },

                OnSuccessCompleted = () =>
                {
                    // The alarm-time line is redrawn after the reload because its height comes
                    // from the largest plotted value, which may have changed.
                    this.Context.IsBusy = false;
                    this.RefreshAlarmTimeData();
                    this.RefreshLevelSetData();
                }
            };

            refreshSensorData.Execute();
        }

        /// <summary>
        /// Refresh axis preiod.
        /// </summary>
        /// <param name="sender">The object.</param>
        /// <param name="e">The eventargs.</param>
        public void OnRefreshAxisPreriod(object sender, EventArgs e)
        {
            // The period is read from Context.Parameters, not from the sender or the event args.
            // It must already hold the new value when the event is raised.
            ushort period = this.Context.Parameters.PrognosisPeriod.Value;
            // The value is capped at 10 for the timer interval. The alarm-time line below still
            // uses the full period.
            UpdateTimedRefreshPeriod(period);
            // Only the alarm-time line depends on the period, so the level line is not redrawn
            // here.
            this.RefreshAlarmTimeData();
        }

        /// <summary>
        /// Common refresh wavedata and sensordate fail method.
        /// </summary>
        /// <param name="args">The args.</param>
        public void OnCommonRefreshFailed(ExecuteActionCallbackArgs args)
        {
            // Both outcomes are reported the same way, through the base class's
            // OnCommunicationHasError. IsBusy is not changed here.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
                return;
            }

            this.OnCommunicationHasError();
        }

        /// <summary>
        /// Gets PrognosisLevelVM.
        /// </summary>
        public PrognosisLevelViewModel PrognosisLevelVM
        {
            // Created on first access. A new level goes to OnRefreshLevelSetData, which reloads
            // sensor data and redraws both marker lines.
            get
            {
                if (this.prognosisLevelVM == null)
                {
                    this.prognosisLevelVM = new PrognosisLevelViewModel();
                    // This handler does more than redraw the level line: it runs the full
                    // RefreshGraphXYLine path.
                    this.prognosisLevelVM.LevelSetEventHandler += this.OnRefreshLevelSetData;
                }

                return this.prognosisLevelVM;
            }
        }

        /// <summary>
        /// Level set handler.
        /// </summary>
        /// <param name="sender">The object.</param>
        /// <param name="e">The eventargs.</param>
        public void OnRefreshLevelSetData(object sender, EventArgs e)
        {
            // Goes through RefreshGraphXYLine, which also redraws the level line after the sensor
            // reload succeeds.
            this.RefreshGraphXYLine();
        }

        /// <summary>
        /// RefreshLevelSetData.
        /// </summary>
        public void RefreshLevelSetData()
        {
            // Both guards must pass. Otherwise the level line keeps its previous points.
            if (this.Context != null && this.Context.Parameters != null)
            {
                uint period = this.Context.Parameters.PrognosisPeriod.Value;
                List<KeyValuePair<int, Single>> leveldatas = new List<KeyValuePair<int, float>>();
                // Two points with the same y value form a horizontal line from x 0 to x 320. For
                // example, level 5.5 gives (0, 5.5) and (320, 5.5).
                leveldatas.Add(new KeyValuePair<int, Single>(0, this.Context.Parameters.PrognosisLevel.Value));
                leveldatas.Add(new KeyValuePair<int, Single>(320, this.Context.Parameters.PrognosisLevel.Value));
                if (this.Context != null)
                {
                    // The list is built on the current thread, and only the assignment to the
                    // bound property is posted to the UI thread.
                    this.Context.UIThreadBeginInvoke(new Action(() =>
                    {
                        this.PrognosisData.PrognosisLevelPoints = leveldatas;
                    }));
                }
            }
        }

        /// <summary>
        /// Gets PrognosisAlarmTimeVM.
        /// </summary>
        public PrognosisAlarmTimeViewModel PrognosisAlarmTimeVM
        {
            // Created on first access. A new alarm time goes to OnRefreshAlarmTimeData, which runs
            // the same reload path as a level change.
            get
            {
                if (this.prognosisAlarmTimeVM == null)
                {
                    this.prognosisAlarmTimeVM = new PrognosisAlarmTimeViewModel();
                    this.prognosisAlarmTimeVM.AlarmTimeSetEventHandler += this.OnRefreshAlarmTimeData;
                }

                return this.prognosisAlarmTimeVM;
            }
        }

        /// <summary>
        /// Alarm time set handler.
        /// </summary>
        /// <param name="sender">The object.</param>
        /// <param name="e">The eventargs.</param>
        public void OnRefreshAlarmTimeData(object sender, EventArgs e)
        {
            // Reloads sensor data first, and redraws the alarm-time and level lines only after
            // that reload succeeds.
            this.RefreshGraphXYLine();
        }

        /// <summary>
        /// RefreshAlarmTimeData.
        /// </summary>
        public void RefreshAlarmTimeData()
        {
            // The period is the divisor in the x calculation below.
            UInt32 period = Context.Parameters.PrognosisPeriod.Value;
            // A period of 0 is treated as 1 to avoid dividing by zero. The line is then placed as
            // if the period were 1.
            if (period == 0)
            {
                period = 1;
            }

            // The alarm time is multiplied by 60, divided by the period with integer division, and
            // offset by 160. For example, alarm time 30 with period 10 gives 1800 / 10 + 160 =
            // 340. With period 7 it gives 257 + 160 = 417.
            uint xStartValue = (uint)((PrognosisAlarmTimeVM.PrognosisAlarmTime * 60) / period) + 160;
            List<KeyValuePair<uint, float>> timedatas = new List<KeyValuePair<uint, float>>();
            // Both points share the same x value, so they draw a vertical line from 0 up to the
            // tallest plotted value.
            timedatas.Add(new KeyValuePair<uint, Single>(xStartValue, 0));
            float maxValue = 0.0f;
            // Using the largest value of the curves and the level keeps the vertical line at least
            // as tall as anything else on the graph.
            maxValue = this.GetMeasurementDataMaxValue();
            timedatas.Add(new KeyValuePair<uint, Single>(xStartValue, maxValue));
            if (this.Context != null)
            {
                this.Context.UIThreadBeginInvoke(new Action(() =>
                {
                    // Only the property assignment runs on the UI thread. The points were computed
                    // before it was posted.
                    this.PrognosisData.PrognosisAlarmTimePoints = timedatas;
                }));
            }
        }

        /// <summary>
        /// Get measurement data max value.
        /// </summary>
        /// <returns>Max data value.</returns>
        private float GetMeasurementDataMaxValue()
        {
            // The result starts at 1.0 and only ever grows, so it is never below 1. For example,
            // curves peaking at 0.4 with level 0.2 give 1.0, and curves peaking at 3.2 with level
            // 5 give 5.
            float maxValue = 1.00f;
            // Null point lists are skipped. Empty lists add nothing.
            if (this.PrognosisData.LoggingDataPoints != null)
            {
                foreach (KeyValuePair<int, float> valuePair in this.PrognosisData.LoggingDataPoints)
                {
                    if (valuePair.Value > maxValue)
                    {
                        maxValue = valuePair.Value;
                    }
                }
            }

            if (this.PrognosisData.PrognosisDataPoints != null)
            {
                foreach (KeyValuePair<int, float> valuePair in this.PrognosisData.PrognosisDataPoints)
                {
                    if (valuePair.Value > maxValue)
                    {
                        maxValue = valuePair.Value;
                    }
                }
            }

            // The level is included so that the alarm-time line reaches at least as high as the
            // horizontal level line.
            if (this.Context.Parameters.PrognosisLevel.Value > maxValue)
            {
                maxValue = this.Context.Parameters.PrognosisLevel.Value;
            }

            if (maxValue < 1.00)
            {
                maxValue = 1.00f;
            }

            return maxValue;
        }

        /// <summary>
        /// Gets or sets PrognosisData.
        /// </summary>
        public SensorPrognosisDataViewModel PrognosisData
        {
            get
            {
                return this.prognosisData;
            }

            set
            {
                this.prognosisData = value;
                // Raising the change notification lets bound views pick up a newly assigned data
                // view model.
                this.RaisePropertyChanged("PrognosisData");
            }
        }

        /// <summary>
        /// Gets PrognosisSensorData.
        /// </summary>
        public SensorPrognosisSensorDataViewModel SensorData
        {
            get
            {
                return this.sensorData;
            }
        }

        /// <summary>
        /// Gets ViewFragments.
        /// </summary>
        public override List<ComponentViewModelBase> ViewFragments
        {
            get
            {
                // The list is built once and cached. Reading it creates every child view model
                // that does not exist yet, and this order is the order the fragments are listed
                // in.
                if (this.viewFragments == null)
                {
                    this.viewFragments = new List<ComponentViewModelBase>()
                    {
                        this.DevInfo,
                        this.PrognosisExecuteVM,
                        this.PrognosisSelectVM,
                        this.PrognosisTypeVM,
                        this.PrognosisAlarmTimeVM,
                        this.PrognosisPeriodVM,
                        this.PrognosisLevelVM,
                        this.PrognosisData,
                        this.SensorData
                    };
                }

                return this.viewFragments;
            }
        }
        #endregion
        #endregion
        #region Event handler

        /// <summary>
        /// Execute button clicked.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event</param>
        protected void OnPrognosisExecute(object sender, EventArgs e)
        {
            // IsBusy is set before anything else so that a timer tick arriving meanwhile returns
            // without refreshing.
            this.Context.IsBusy = true;
            // Old forecast curves are cleared only when execution is requested. A Not_Execute
            // write keeps the current curves visible.
            if (this.prognosisExecuteVM.PrognosisExecutionItem.ItemValue != PrognosisExecutionTypes.Not_Execute)
            {
                this.PrognosisData.ClearSensorPrognosisDatas();
            }

            // Sensor readouts are cleared for both execute and not-execute writes.
            this.SensorData.ClearSensorDatas();
            // The curve type shown comes from the selection stored in Context.Parameters, cast
            // from its uint form.
            this.PrognosisData.PrognosisDataSelectedType = (PrognosisSelectTypes)this.Context.Parameters.CurrentPrognosisSelectedType.Value;
            ActionSequence prognosisExecute = new ActionSequence();
            // The device write-preparation steps come before the execution write so that the write
            // happens after them.
            prognosisExecute.ActItems.AddRange(Context.WritePreOperations);
            prognosisExecute.ActItems.Add(
                new ActionSequenceItem()
                {
                    ExecuteAct = this.PrognosisExecuteVM.WritePrognosisExecutionToDevice,
                    FailedAct = this.PrognosisExecuteVM.OnWritePrognosisExecutionToDeviceFailed
                });
            // UpdatePrognosisDatas chooses what to reload based on the execution item just
            // written. It also decides whether the timer runs.
            prognosisExecute.OnSuccessCompleted = () =>
            {
                this.UpdatePrognosisDatas();
            };

            prognosisExecute.Execute();
        }

        /// <summary>
        /// Prognosis select change.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event</param>
        protected void OnPrognosisSelectChange(object sender, EventArgs e)
        {
            // IsBusy is cleared in the early-return branch here, or later by RefreshPrognosisDatas
            // after a successful write.
            this.Context.IsBusy = true;
            // "Not selected" is handled locally without writing to the device. The graph is
            // emptied and the stored selection is updated to match.
            if (this.PrognosisSelectVM.PrognosisSelectedItem.ItemValue == PrognosisSelectTypes.NOT_Selected)
            {
                //// Update current select type.
                this.Context.Parameters.CurrentPrognosisSelectedType.Value = (uint)this.PrognosisSelectVM.PrognosisSelectedItem.ItemValue;

                // Lets the select view model check its selected item after the stored selection
                // changes.
                this.PrognosisSelectVM.CheckPrognosisSelectedItemStatus();
                // The curves are replaced with empty lists, not null. Later max-value scans then
                // simply find no points.
                this.PrognosisData.LoggingDataPoints = new List<KeyValuePair<int, float>>();
                this.PrognosisData.PrognosisDataPoints = new List<KeyValuePair<int, float>>();
                this.ClearPrognosisGraphSensorData();
                // HasWaveData is set to true even though the graph is now empty.
                this.HasWaveData = true;
                this.Context.IsBusy = false;
                return;
            }

            // The old graph is cleared before the write so that curves of the previous selection
            // are never shown under the new one.
            this.ClearPrognosisGraphSensorData();
            ActionSequence selectPrognosis = new ActionSequence();
            selectPrognosis.ActItems.AddRange(Context.WritePreOperations);
            selectPrognosis.ActItems.Add(
                new ActionSequenceItem()
                {
                    ExecuteAct = this.PrognosisSelectVM.WritePrognosisSelect,
                    FailedAct = this.PrognosisSelectVM.OnWritePrognosisSelectToDeviceFailed
                });

            selectPrognosis.OnSuccessCompleted = () =>
            {
                // After the device accepts the selection, all four data sets are reloaded for it.
                this.RefreshPrognosisDatas();
            };

            selectPrognosis.Execute();
        }

        /// <summary>
        /// The refresh button is clicked.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event</param>
        protected void OnRefreshPrognosisType(object sender, EventArgs e)
        {
            // The curve type is set from the stored selection before the type is written, so the
            // graph labels the reloaded data with the current selection.
            this.PrognosisData.PrognosisDataSelectedType = (PrognosisSelectTypes)this.Context.Parameters.CurrentPrognosisSelectedType.Value;
            this.Context.IsBusy = true;
            // Curves and readouts are cleared before the write. The reload in
            // RefreshPrognosisDatas fills them again.
            this.ClearPrognosisGraphSensorData();
            ActionSequence selectPrognosis = new ActionSequence();
            selectPrognosis.ActItems.AddRange(Context.WritePreOperations);
            selectPrognosis.ActItems.Add(
                new ActionSequenceItem()
                {
                    ExecuteAct = this.PrognosisTypeVM.WritePrognosisType,
                    FailedAct = this.PrognosisTypeVM.OnWritePrognosisTypeToDeviceFailed
                });

            // The reload runs only after the type write succeeds. A failure goes to the type view
            // model's own failure handler.
            selectPrognosis.OnSuccessCompleted = () =>
            {
                this.RefreshPrognosisDatas();
            };

            selectPrognosis.Execute();
        }

        /// <summary>
        /// ClearStartStopDate.
        /// </summary>
        private void ClearStartStopDate()
        {
            // Only the start and stop dates held by the sensor data view model are cleared.
            this.SensorData.ClearStartStopDate();
        }

        /// <summary>
        /// Clear Prognosis Graph Sensor Data.
        /// </summary>
        private void ClearPrognosisGraphSensorData()
        {
            // Empties both the curves of the graph view model and the readouts of the sensor view
            // model.
            this.PrognosisData.ClearSensorPrognosisDatas();
            this.SensorData.ClearSensorDatas();
        }

        /// <summary>
        /// RefreshSensorData.
        /// </summary>
        /// <param name="onEntered">Onentered.</param>
        private void RefreshSensorData(ExecuteActionCallback onEntered)
        {
            // onEntered is either the callback of an enclosing ActionSequence or null. When it is
            // null, this method clears IsBusy itself.
            this.PrognosisData.PrognosisDataSelectedType = (PrognosisSelectTypes)this.Context.Parameters.CurrentPrognosisSelectedType.Value;
            // With no selection there is nothing to read from the device. The graph is cleared and
            // the caller is told the step succeeded.
            if (this.Context.Parameters.CurrentPrognosisSelectedType.Value == (uint)PrognosisSelectTypes.NOT_Selected)
            {
                this.ClearPrognosisGraphSensorData();
                if (onEntered != null)
                {
                    // Reports success with no error args so that an enclosing sequence goes on to
                    // its success handler.
                    onEntered.Invoke(true, null);
                }
                else
                {
                    this.Context.IsBusy = false;
                }

                return;
            }

            this.Context.IsBusy = true;

            // Logging sensor data is read before the current sensor data. A failure in either step
            // goes to OnActionFailed, which also stops the refresh timer.
            ActionSequence updateData = new ActionSequence()
            {
                ActItems =
                                                    {
                                                        new ActionSequenceItem()
                                                        {
                                                            ExecuteAct = (callback) =>
                                                            {
                                                                this.SensorData.PrognosisloggingSensorDataUpdater.Update(this.Context, callback);
                                                            },
                                                            FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData)
                                                        },
                                                        new ActionSequenceItem()
                                                        {
                                                            ExecuteAct = (callback) =>
                                                            {
                                                                this.SensorData.PrognosisSensorDataUpdater.Update(this.Context, callback);
                                                            },
                                                            FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateSensorData)
                                                        }
                                                    },

                OnSuccessCompleted = () =>
                {
                    // An enclosing sequence is told of the result. A direct caller gets IsBusy
                    // cleared here instead.
                    if (onEntered != null)
                    {
                        onEntered.Invoke(true, null);
                    }
                    else
                    {
                        this.Context.IsBusy = false;
                    }
                }
            };

            updateData.Execute();
        }

        /// <summary>
        /// Update prognosis execute datas.
        /// </summary>
        private void UpdatePrognosisDatas()
        {
            // For a not-execute write the timer is stopped and only the sensor readouts are
            // reloaded. The curves stay as they were.
            if (this.prognosisExecuteVM.PrognosisExecutionItem.ItemValue == PrognosisExecutionTypes.Not_Execute)
            {
                this.KillTimedRefreshTimer();
                // Passing null makes RefreshSensorData clear IsBusy itself when it finishes.
                this.RefreshSensorData(null);
                return;
            }

            // With no selection the graph is emptied, but the periodic timer is still started.
            if (this.Context.Parameters.CurrentPrognosisSelectedType.Value == (uint)PrognosisSelectTypes.NOT_Selected)
            {
                this.ClearPrognosisGraphSensorData();
                this.StartTimedRefreshTimer();
                this.Context.IsBusy = false;
                return;
            }

            this.Context.IsBusy = true;

            // The four updaters run as separate steps in this order: logging curve, logging sensor
            // data, prognosis curve, then current sensor data. The marker lines are drawn only
            // after all of them.
            ActionSequence updateWaveAndSensor = new ActionSequence()
            {
                ActItems =
                {
                    new ActionSequenceItem()
                    {
                        ExecuteAct = (callback) =>
                        {
                            this.PrognosisData.DataUpdater.Update(this.Context, callback);
                        },
                        FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData)
                    },
                    new ActionSequenceItem()
                    {
                        ExecuteAct = (callback) =>
                        {
                            this.SensorData.PrognosisloggingSensorDataUpdater.Update(this.Context, callback);
                        },
                        FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData)
                    },
                    new ActionSequenceItem()
                    {
                        ExecuteAct = (callback) =>
                        {
                            this.PrognosisData.PrognosisDataUpdater.Update(this.Context, callback);
                        },
                        FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData)
                    },
                    new ActionSequenceItem()
                    {
                        ExecuteAct = (callback) =>
                        {
                            this.SensorData.PrognosisSensorDataUpdater.Update(this.Context, callback);
                        },
                        FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData)
                    }
                },
                OnSuccessCompleted = () =>
                {
                    // The level line goes first. The alarm-time line comes next, because its
                    // height depends on the freshly loaded curves.
                    this.RefreshLevelSetData();
                    this.RefreshAlarmTimeData();
                    this.prognosisData.RefreshLoggingData();
                    // IsBusy is cleared before the timer starts, so ticks from the new timer are
                    // not skipped.
                    this.Context.IsBusy = false;
                    this.HasWaveData = true;
                    // The timer starts only after a successful load. The first tick comes one
                    // TimedRefreshPeriod in minutes later, not immediately.
                    this.StartTimedRefreshTimer();
                }
            };

            updateWaveAndSensor.Execute();
        }

        /// <summary>
        /// Update start, stop date.
        /// </summary>
        private void UpdateStartStopDate()
        {
            // The graph type is synchronised with the stored selection before anything is read.
            this.PrognosisData.PrognosisDataSelectedType = (PrognosisSelectTypes)this.Context.Parameters.CurrentPrognosisSelectedType.Value;
            if (this.Context.Parameters.CurrentPrognosisSelectedType.Value == (uint)PrognosisSelectTypes.NOT_Selected)
            {
                this.ClearPrognosisGraphSensorData();
                this.Context.IsBusy = false;
                return;
            }

            this.Context.IsBusy = true;
            // Only the start and stop dates are cleared. They are then reloaded with the logging
            // sensor data, and no curves are touched.
            this.ClearStartStopDate();
            ActionSequence updateWaveAndSensor = new ActionSequence()
            {
                ActItems =
                {
                    new ActionSequenceItem()
                    {
                        ExecuteAct = (callback) =>
                        {
                            this.SensorData.PrognosisloggingSensorDataUpdater.Update(this.Context, callback);
                        },
                        FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData)
                    }
                },
                OnSuccessCompleted = () =>
                {
                    this.Context.IsBusy = false;
                }
            };

            updateWaveAndSensor.Execute();
        }

        /// <summary>
        /// Update prognosis any more datas.
        /// </summary>
        private void RefreshPrognosisDatas()
        {
            // Performs the same four-step load as UpdatePrognosisDatas but never starts or stops
            // the timer. The select-change, type-refresh and timer-tick paths use it.
            this.PrognosisData.PrognosisDataSelectedType = (PrognosisSelectTypes)this.Context.Parameters.CurrentPrognosisSelectedType.Value;
            // With no selection, nothing is read and IsBusy is cleared right away.
            if (this.Context.Parameters.CurrentPrognosisSelectedType.Value == (uint)PrognosisSelectTypes.NOT_Selected)
            {
                this.ClearPrognosisGraphSensorData();
                this.Context.IsBusy = false;
                return;
            }

            this.Context.IsBusy = true;

            ActionSequence updateWaveAndSensor = new ActionSequence()
            {
                ActItems =
                {
                    new ActionSequenceItem()
                    {
                        ExecuteAct = (callback) =>
                        {
                            this.PrognosisData.DataUpdater.Update(this.Context, callback);
                        },
                        FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData)
                    },
                    new ActionSequenceItem()
                    {
                        ExecuteAct = (callback) =>
                        {
                            this.SensorData.PrognosisloggingSensorDataUpdater.Update(this.Context, callback);
                        },
                        FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData)
                    },

                    new ActionSequenceItem()
                    {
                        ExecuteAct = (callback) =>
                        {
                            this.PrognosisData.PrognosisDataUpdater.Update(this.Context, callback);
                        },
                        FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData)
                    },
                    new ActionSequenceItem()
                    {
                        ExecuteAct = (callback) =>
                        {
                            this.SensorData.PrognosisSensorDataUpdater.Update(this.Context, callback);
                        },
                        FailedAct = (args) => this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData)
                    },
                },
                OnSuccessCompleted = () =>
                {
                    // The marker lines are drawn after all four loads so that the alarm-time line
                    // matches the tallest loaded value.
                    this.RefreshLevelSetData();
                    this.RefreshAlarmTimeData();
                    this.prognosisData.RefreshLoggingData();
                    this.Context.IsBusy = false;
                    this.HasWaveData = true;
                }
            };

            updateWaveAndSensor.Execute();
        }

        /// <summary>
        /// Gets or sets a value indicating whether.
        /// </summary>
        public bool IsSavingToCSV
        {
            get
            {
                return this.isSavingToCSV;
            }

            set
            {
                // While this is true, timer ticks skip their refresh, so the device selection is
                // not changed under the export sequence.
                this.isSavingToCSV = value;
                this.RaisePropertyChanged("IsSavingToCSV");
            }
        }

        /// <summary>
        /// Save to cvs.
        /// </summary>
        /// <param name="parameter">Parameter.</param>
        protected override void OnSave(object parameter)
        {
            // The saving flag is set before the export sequence is started. The sequence's
            // completion or failure resets the flag.
            this.IsSavingToCSV = true;
            // Starts the asynchronous device sequence. The file is written in
            // OnActionSequenceCompleted once every read has succeeded.
            this.GetLoggingDatas();
        }

        /// <summary>
        /// Get logging Datas.
        /// </summary>
        private void GetLoggingDatas()
        {
            //// Write for getting logging DATAS
            this.Context.IsBusy = true;
            // The user's current selection is kept so that the last step can write it back after
            // the five signals have been read.
            this.rollbackWritePrognosisselectType = this.PrognosisSelectVM.PrognosisSelectedItem.ItemValue;
            // Despite its name, this sequence covers all five signals. Each one is a write of the
            // selection, preceded by the write-preparation steps, followed by one logging-data
            // read.
            ActionSequence prognosisSignalA = new ActionSequence();

            // The preparation steps are added again before every write, not only before the first
            // one.
            prognosisSignalA.ActItems.AddRange(this.Context.WritePreOperations);
            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.WritePrognosisSelectSignalA,
                FailedAct = this.OnWriteToDeviceFailed
            });

            // ReadPrognosisData does not know which signal it reads. It relies on
            // currentWritePrognosisselectType, which the preceding write step just set.
            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReadPrognosisData,
                FailedAct = this.OnReadLoggingDataToDeviceFailed
            });

            prognosisSignalA.ActItems.AddRange(Context.WritePreOperations);
            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.WritePrognosisSelectSignalB,
                FailedAct = this.OnWriteToDeviceFailed
            });

            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReadPrognosisData,
                FailedAct = this.OnReadLoggingDataToDeviceFailed
            });

            prognosisSignalA.ActItems.AddRange(Context.WritePreOperations);
            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.WritePrognosisSelectSignalC,
                FailedAct = this.OnWriteToDeviceFailed
            });

            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReadPrognosisData,
                FailedAct = this.OnReadLoggingDataToDeviceFailed
            });

            prognosisSignalA.ActItems.AddRange(Context.WritePreOperations);
            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.WritePrognosisSelectX1,
                FailedAct = this.OnWriteToDeviceFailed
            });

            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReadPrognosisData,
                FailedAct = this.OnReadLoggingDataToDeviceFailed
            });

            prognosisSignalA.ActItems.AddRange(Context.WritePreOperations);
            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.WritePrognosisSelectX2,
                FailedAct = this.OnWriteToDeviceFailed,
            });

            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.ReadPrognosisData,
                FailedAct = this.OnReadLoggingDataToDeviceFailed
            });

            prognosisSignalA.ActItems.AddRange(Context.WritePreOperations);
            // The final write restores the selection saved above. No read follows it, so the
            // per-signal data is not changed by it.
            prognosisSignalA.ActItems.Add(new ActionSequenceItem()
            {
                ExecuteAct = this.WriteRollbackPrognosis,
                FailedAct = this.OnWriteToDeviceFailed
            });

            // The success handler builds the file from the five signal slots filled during the
            // sequence.
            prognosisSignalA.OnSuccessCompleted = () =>
            {
                this.OnActionSequenceCompleted();
            };

            prognosisSignalA.Execute();
        }

        /// <summary>
        /// Write prognosis select signal A to device.
        /// </summary>
        /// <param name="onWritten">On written.</param>
        private void WritePrognosisSelectSignalA(ExecuteActionCallback onWritten)
        {
            // The type is stored before the write so that the following ReadPrognosisData call
            // puts its result in the signal A slot.
            this.currentWritePrognosisselectType = PrognosisSelectTypes.SIGNAL_A;
            this.WritePrognosisSelect(this.currentWritePrognosisselectType, (r, e) =>
            {
                onWritten.Invoke(r, e);
            });
        }

        /// <summary>
        /// Write prognosis select signal B to device.
        /// </summary>
        /// <param name="onWritten">On written.</param>
        private void WritePrognosisSelectSignalB(ExecuteActionCallback onWritten)
        {
            // Sets the slot for signal B before writing, for the read that follows.
            this.currentWritePrognosisselectType = PrognosisSelectTypes.SIGNAL_B;
            this.WritePrognosisSelect(this.currentWritePrognosisselectType, (r, e) =>
            {
                onWritten.Invoke(r, e);
            });
        }

        /// <summary>
        /// Write prognosis select signal C to device.
        /// </summary>
        /// <param name="onWritten">On written.</param>
        private void WritePrognosisSelectSignalC(ExecuteActionCallback onWritten)
        {
            // Sets the slot for signal C before writing, for the read that follows.
            this.currentWritePrognosisselectType = PrognosisSelectTypes.SIGNAL_C;
            this.WritePrognosisSelect(this.currentWritePrognosisselectType, (r, e) =>
            {
                onWritten.Invoke(r, e);
            });
        }

        /// <summary>
        /// Write prognosis select X1 to device.
        /// </summary>
        /// <param name="onWritten">On written.</param>
        private void WritePrognosisSelectX1(ExecuteActionCallback onWritten)
        {
            // Sets the slot for X1 before writing, for the read that follows.
            this.currentWritePrognosisselectType = PrognosisSelectTypes.X1;
            this.WritePrognosisSelect(this.currentWritePrognosisselectType, (r, e) =>
            {
                onWritten.Invoke(r, e);
            });
        }

        /// <summary>
        /// Write prognosis select X2 to device.
        /// </summary>
        /// <param name="onWritten">On written.</param>
        private void WritePrognosisSelectX2(ExecuteActionCallback onWritten)
        {
            // Sets the slot for X2 before writing, for the read that follows.
            this.currentWritePrognosisselectType = PrognosisSelectTypes.X2;
            this.WritePrognosisSelect(this.currentWritePrognosisselectType, (r, e) =>
            {
                onWritten.Invoke(r, e);
            });
        }

        /// <summary>
        /// Write rollback prognosis select.
        /// </summary>
        /// <param name="onWritten">On written.</param>
        private void WriteRollbackPrognosis(ExecuteActionCallback onWritten)
        {
            // The current type becomes the saved selection. If it is one of the five signals, a
            // later read would go to that signal's slot, but the sequence does not read after this
            // write.
            this.currentWritePrognosisselectType = this.rollbackWritePrognosisselectType;
            this.WritePrognosisSelect(this.currentWritePrognosisselectType, (r, e) =>
            {
                onWritten.Invoke(r, e);
            });
        }

        /// <summary>
        /// Write prognosis select.
        /// </summary>
        /// <param name="prognosisSelectedTypes">Prognosis select type.</param>
        /// <param name="onWritten">Execute.</param>
        private void WritePrognosisSelect(PrognosisSelectTypes prognosisSelectedTypes, ExecuteActionCallback onWritten)
        {
            // Sends a single select request with the type converted by ToMessageType. The response
            // is turned into a success flag and args for onWritten.
            this.Context.ProcessMessage<WritePrognosisSelectRequestMessage, WritePrognosisSelectResponseMessage>(
            new WritePrognosisSelectRequestMessage()
            {
                PrognosisSelectType = prognosisSelectedTypes.ToMessageType(),
            },
            (resp =>
            {
                // ExecuteResponseCallBack turns the response into a result flag and args, and both
                // are passed on to the sequence callback.
                resp.ExecuteResponseCallBack((r, args) =>
                {
                    onWritten.Invoke(r, args);
                });
            }), 3);
        }

        /// <summary>
        /// RefreshPrognosisLogingData.
        /// </summary>
        /// <param name="onWrote">On Written callback.</param>
        private void ReadPrognosisData(
            ExecuteActionCallback onWrote)
        {
            // The request has no fields. The device returns logging data for whichever selection
            // was written last.
            this.Context.ProcessMessage<ReadLoggingDataRequestMessage, ReadLoggingDataResponseMessage>(
                new ReadLoggingDataRequestMessage()
                {
                },
                resp =>
                {
                    resp.ExecuteResponseCallBack((r, args) =>
                    {
                        // Results are stored only on success. onWrote is called either way so that
                        // the sequence can go on or run its failure handler.
                        if (r)
                        {
                            this.currentLoggingDataCoef = resp.LoggingDataCoef;
                            // currentLoggindDatas refers to the list object that the response's
                            // LoggindDatas property returns.
                            this.currentLoggindDatas = resp.LoggindDatas;
                            //// Refresh current writed selected type logging data.
                            this.OnRefreshCurrentPrognosisTypeLoggingData(this.currentWritePrognosisselectType);
                        }

                        onWrote.Invoke(r, args);
                    });
                },
                3);
        }

        /// <summary>
        /// Refresh current prognosis type logging data.
        /// </summary>
        /// <param name="currentWritePrognosisselectType">Current prognosis select type.</param>
        private void OnRefreshCurrentPrognosisTypeLoggingData(PrognosisSelectTypes currentWritePrognosisselectType)
        {
            // Moves the last read into the slot of the type just written. For example, after
            // WritePrognosisSelectX1 and a read, x1LoggindDatas and x1LoggingDataCoef hold the
            // result.
            switch (currentWritePrognosisselectType)
            {
                case PrognosisSelectTypes.SIGNAL_A:
                    // When the read returned no list, the slot keeps what it had before: null and
                    // 0 if it was never filled.
                    if (this.currentLoggindDatas != null)
                    {
                        this.signalALoggingDataCoef = this.currentLoggingDataCoef;
                        this.signalALoggindDatas = this.currentLoggindDatas;
                    }

                    break;
                case PrognosisSelectTypes.SIGNAL_B:
                    if (this.currentLoggindDatas != null)
                    {
                        this.signalBLoggingDataCoef = this.currentLoggingDataCoef;
                        this.signalBLoggindDatas = this.currentLoggindDatas;
                    }

                    break;
                case PrognosisSelectTypes.SIGNAL_C:
                    if (this.currentLoggindDatas != null)
                    {
                        this.signalCLoggingDataCoef = this.currentLoggingDataCoef;
                        this.signalCLoggindDatas = this.currentLoggindDatas;
                    }

                    break;
                case PrognosisSelectTypes.X1:
                    if (this.currentLoggindDatas != null)
                    {
                        this.x1LoggingDataCoef = this.currentLoggingDataCoef;
                        this.x1LoggindDatas = this.currentLoggindDatas;
                    }

                    break;
                case PrognosisSelectTypes.X2:
                    if (this.currentLoggindDatas != null)
                    {
                        this.x2LoggingDataCoef = this.currentLoggingDataCoef;
                        this.x2LoggindDatas = this.currentLoggindDatas;
                    }

                    break;
                // NOT_Selected and any other type are ignored, so no slot is overwritten.
                default:
                    break;
            }
        }

        /// <summary>
        /// Write to device failed.
        /// </summary>
        /// <param name="args">Args.</param>
        private void OnWriteToDeviceFailed(ExecuteActionCallbackArgs args)
        {
            // Clearing the flag lets timer ticks refresh again after a failed export. IsBusy is
            // not changed here.
            this.IsSavingToCSV = false;
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
                return;
            }

            this.OnCommunicationHasError();
        }

        /// <summary>
        /// Read logging data failed.
        /// </summary>
        /// <param name="args">Args.</param>
        private void OnReadLoggingDataToDeviceFailed(ExecuteActionCallbackArgs args)
        {
            // A failed read ends the export the same way a failed write does.
            this.IsSavingToCSV = false;
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
                return;
            }

            this.OnCommunicationHasError();
        }

        /// <summary>
        /// OnActionSequenceCompleted.
        /// </summary>
        private void OnActionSequenceCompleted()
        {
            // IsBusy is cleared before the dialog is posted, so busy indicators are released once
            // the device work has finished.
            this.Context.IsBusy = false;
            VortexSensorPrognosisDataFile dataFile = new VortexSensorPrognosisDataFile();
            // Copies the current screen settings, sensor results and the five signal slots into
            // the file object.
            this.GetSenorLoggingData(ref dataFile);
            string fileName = string.Empty;
            this.Context.UIThreadBeginInvoke(new Action(() =>
            {
                // The file is written only when SaveFileDialog returns true and gives a file name.
                if (dataFile.SaveFileDialog(out fileName))
                {
                    if (!dataFile.SaveToCSV(fileName))
                    {
                        // The error text from the data file is appended to the resource message
                        // and shown in a message box.
                        string info = Resources.ErrorMsg_FailedToSaveCSVFile + dataFile.ErrorMessage;
                        this.Context.UIFrame.ShowMessageBox(info);
                    }
                }
            }));

            // The flag is reset on the calling thread right after the dialog work has been posted
            // to the UI thread.
            this.IsSavingToCSV = false;
        }

        /// <summary>
        /// Process prognosis select viewmodel action faild.
        /// </summary>
        /// <param name="args">Intput args.</param>
        /// <param name="errorMessage">Error message.</param>
        protected override void OnActionFailed(ExecuteActionCallbackArgs args, string errorMessage)
        {
            // Stopping the timer on any failed load means that periodic refreshes do not keep
            // retrying. Only a later successful UpdatePrognosisDatas starts it again.
            this.KillTimedRefreshTimer();
            if (args.HasCommunicatinError)
            {
                // Both branches report through Context.OnCommunicationHasError. The errorMessage
                // argument is not used here.
                this.Context.OnCommunicationHasError();
                return;
            }

            this.Context.OnCommunicationHasError();
        }

        /// <summary>
        /// GetSenorLoggingData.
        /// </summary>
        /// <param name="dataFile">Data File.</param>
        private void GetSenorLoggingData(ref VortexSensorPrognosisDataFile dataFile)
        {
            // The data file is passed by ref and filled field by field. Nothing here checks that
            // the signal slots were filled, so unread slots go into the file as null with
            // coefficient 0.
            dataFile.DeviceInformations = this.DevInfo.DataSource.DevicenInfos;
            dataFile.IsIntegral = this.DevInfo.DataSource.IsIntegral;
            dataFile.PrognosisSelectType = this.PrognosisSelectVM.DataSource.PrognosisSelectType;
            // The type is read from the prognosisTypeVM field directly. The field is not null
            // because the constructor already used the PrognosisTypeVM property.
            dataFile.PrognosisType = this.prognosisTypeVM.PrognosisTypeItem.ItemValue;
            dataFile.PrognosisLevelValue = this.PrognosisLevelVM.DataSource.PrognosisLevelValue;
            dataFile.PrognosisAlarmTimeValue = this.PrognosisAlarmTimeVM.DataSource.PrognosisAlarmTimeValue;
            dataFile.PrognosisPeriodValue = this.PrognosisPeriodVM.DataSource.PrognosisPeriodValue;
            dataFile.PrognosisStartTime = this.SensorData.PrognosisloggingSensordataSource.PrognosisStartTime;
            dataFile.PrognosisStopTime = this.SensorData.PrognosisloggingSensordataSource.PrognosisStopTime;
            dataFile.PrognosisResult = this.SensorData.PrognosisSensordataSource.PrognosisResult;
            dataFile.PrognosisEstimateTime = this.SensorData.PrognosisSensordataSource.PrognosisEstimateTime;
            dataFile.signalALoggingDataCoef = this.signalALoggingDataCoef;
            dataFile.signalALoggindDatas = this.signalALoggindDatas;
            dataFile.signalBLoggingDataCoef = this.signalBLoggingDataCoef;
            dataFile.signalBLoggindDatas = this.signalBLoggindDatas;
            dataFile.signalCLoggingDataCoef = this.signalCLoggingDataCoef;
            dataFile.signalCLoggindDatas = this.signalCLoggindDatas;
            dataFile.x1LoggingDataCoef = this.x1LoggingDataCoef;
            dataFile.x1LoggindDatas = this.x1LoggindDatas;
            dataFile.x2LoggingDataCoef = this.x2LoggingDataCoef;
            dataFile.x2LoggindDatas = this.x2LoggindDatas;
        }

        /// <summary>
        /// Exit function clean up.
        /// </summary>
        public override void DelegateExitEventOperation()
        {
            // Only registers the cleanup. The unsubscribing, disposing and timer stop run when
            // Context raises FunctionClosing.
            this.Context.FunctionClosing += (sc, ec) =>
            {
                // Each child is unsubscribed only if it was created. Null checks on the fields
                // avoid creating a child just to unsubscribe it.
                if (this.prognosisExecuteVM != null)
                {
                    this.prognosisExecuteVM.ExecuteEventHandler -= this.OnPrognosisExecute;
                }

                if (this.prognosisSelectVM != null)
                {
                    this.prognosisSelectVM.PrognosisSelectChangeEventHandler -= this.OnPrognosisSelectChange;
                }

                if (this.prognosisTypeVM != null)
                {
                    this.prognosisTypeVM.RefreshEventHandler -= this.OnRefreshPrognosisType;
                }

                if (this.prognosisLevelVM != null)
                {
                    this.prognosisLevelVM.LevelSetEventHandler -= this.OnRefreshLevelSetData;
                }

                if (this.prognosisAlarmTimeVM != null)
                {
                    this.prognosisAlarmTimeVM.AlarmTimeSetEventHandler -= this.OnRefreshAlarmTimeData;
                }

                if (this.prognosisPeriodVM != null)
                {
                    this.prognosisPeriodVM.PeriodSetEventHandler -= this.OnRefreshAxisPreriod;
                }

                // Reading ViewFragments builds the list, and any missing children, if that has not
                // happened yet. Each listed fragment is then disposed.
                if (this.ViewFragments != null)
                {
                    foreach (var fragment in this.ViewFragments)
                    {
                        fragment.Dispose();
                    }
                }

                // The timer is stopped last, after the fragments are disposed.
                this.KillTimedRefreshTimer();
            };
        }

        /// <summary>
        /// OnLatchExecute.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Input args.</param>
        protected override void OnLatchExecute(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// OnRefreshLatchSwitch.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Input args.</param>
        protected override void OnRefreshLatchSwitch(object sender, EventArgs e)
        {
        }

        #endregion Event handler

        #region Timed refresh wave data and sensor data

        /// <summary>
        /// Gets or sets the timed refresh period.
        /// </summary>
        public ushort TimedRefreshPeriod
        {
            get
            {
                // The value is in minutes: the timer code multiplies it by 60 * 1000 to get
                // milliseconds.
                return this.timedRefreshPeriod;
            }

            set
            {
                this.timedRefreshPeriod = value;
            }
        }

        /// <summary>
        /// Update timed refresh period.
        /// </summary>
        /// <param name="currentPeriod">Current Period.</param>
        public void UpdateTimedRefreshPeriod(ushort currentPeriod)
        {
            // The device period is capped at 10 for the refresh interval. For example, 25 gives
            // 10, which is 600000 ms, and 4 gives 4, which is 240000 ms.
            if (currentPeriod > 10)
            {
                this.TimedRefreshPeriod = 10;
            }
            else
            {
                this.TimedRefreshPeriod = currentPeriod;
            }

            // A timer that is running gets the new interval at once. With due time 0 it also fires
            // a refresh immediately.
            if (refreshGraphDataTimer != null)
            {
                // A period of 0 gives Change(0, 0). System.Threading.Timer then fires once and
                // does not repeat.
                refreshGraphDataTimer.Change(0, this.TimedRefreshPeriod * 60 * 1000);
            }
        }

        /// <summary>
        /// Start TimedRefreshPrognosisData Timer.
        /// </summary>
        public void StartTimedRefreshTimer()
        {
            // Any existing timer is stopped first, so at most one timer of this view model keeps
            // calling back.
            this.KillTimedRefreshTimer();
            // The single-argument System.Threading.Timer constructor starts with an infinite due
            // time, so nothing fires until Change is called.
            refreshGraphDataTimer = new System.Threading.Timer(new System.Threading.TimerCallback(TimedRefreshGraphSensorData));
            // Due time and period are the same. For example, a 10-minute setting fires first after
            // 600000 ms and then every 600000 ms.
            refreshGraphDataTimer.Change(this.TimedRefreshPeriod * 60 * 1000, this.TimedRefreshPeriod * 60 * 1000);
        }

        /// <summary>
        /// Timed refresh of graph and sensor data.
        /// </summary>
        /// <param name="state">Timer args.</param>
        private void TimedRefreshGraphSensorData(object state)
        {
            // This runs on a thread-pool thread on every tick until the timer is stopped; the
            // refresh itself is queued to the UI thread and skipped while other work is running.
            this.Context.UIThreadBeginInvoke(new Action(() =>
            {
                if (this.Context.IsBusy || this.IsSavingToCSV)
                {
                    return;
                }

                // Clears the graph first, then reloads all four data sets. RefreshPrognosisDatas
                // leaves the timer running as it is.
                this.ClearPrognosisGraphSensorData();
                this.RefreshPrognosisDatas();
            }));
        }

        /// <summary>
        /// Kill TimedRefreshPrognosisData Timer.
        /// </summary>
        private void KillTimedRefreshTimer()
        {
            if (refreshGraphDataTimer != null)
            {
                try
                {
                    // Setting due time and period to -1 (Timeout.Infinite) stops further
                    // callbacks. Dropping the reference makes the next StartTimedRefreshTimer
                    // create a new timer. If Change throws, the exception is ignored and the
                    // reference is kept.
                    refreshGraphDataTimer.Change(-1, -1);
                    refreshGraphDataTimer = null;
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion
    }
}
