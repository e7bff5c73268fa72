/*
 * Prepares the HART sensor prognosis screen through one chained start-up sequence. The sequence
 * releases the user role and the write protection, runs the rollback step, and reads device
 * information and the prognosis settings. When prognosis execution is active, it also loads the
 * prognosis and sensor wave data. The settings read fills each sub-view-model's data source and
 * copies the resulting values into Context.Parameters as both original and current value. After
 * the chain, parameters named in the rollback file are reset to those read values. Each step has a
 * paired failure handler: communication errors go to OnCommunicationHasError, and cancels or other
 * read failures clear IsBusy and leave the screen. The latch handlers are overridden as no-ops for
 * HART.
 */
using Welbetor.IA.Device.AdvFunc.Datatypes.Message;
using Welbetor.IA.Device.AdvFunc.UI.Model;
using Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Model;
using Welbetor.IA.SELVATRA.Maintenance.UI.Model;
using Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel;
using Welbetor.IA.Device.AdvFunc.UI.Extensions;
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.SELVATRA.Maintenance.Datatypes;
using Welbetor.IA.SELVATRA.Maintenance.Resources;
using System;
using PrognosisSelectTypes = Welbetor.IA.SELVATRA.Maintenance.UI.Model.PrognosisSelectTypes;
using PrognosisTypeTypes = Welbetor.IA.SELVATRA.Maintenance.UI.Model.PrognosisTypeTypes;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.ViewModel
{
    /// <summary>
    /// HART variant of the sensor prognosis view model: it overrides InitUploadDatas and the two
    /// latch handlers of SensorPrognosisViewModel.
    /// </summary>
    public class HartSensorPrognosisViewModel : SensorPrognosisViewModel
    {
        #region Properties

        /// <summary>
        /// Uses an 'as' cast, so this is null when the context's exception operation is of another
        /// type.
        /// </summary>
        public MaintenanceExceptionOperation ExceptionOperation
        {
            get
            {
                return this.Context.ExceptionOperation as MaintenanceExceptionOperation;
            }
        }

        #endregion

        #region Release write protect status

        /// <summary>
        /// Release write protect status.
        /// </summary>
        /// <param name="onEntered">The callback action.</param>
        private void ReleaseWriteProtect(ExecuteActionCallback onEntered)
        {
            // The maintenance flag is set before the release request and stays set if the release
            // fails, since nothing in this class clears it.
            this.Context.IsInMaintenance = true;
            this.Context.WriteProtectOperator.ReleaseWriteProtect(onEntered);
        }

        /// <summary>
        /// On release write protect status failed.
        /// </summary>
        /// <param name="args">The execute callback args.</param>
        private void OnReleaseWriteProtectFailed(ExecuteActionCallbackArgs args)
        {
            // A communication error takes precedence over a cancel flag in the same args.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
                return;
            }

            if (args is ReleaseWriteProtectResultArgs)
            {
                // A canceled release leaves through ExitOperation.DoExit; any other
                // non-communication failure is still reported as a communication error.
                if ((args as ReleaseWriteProtectResultArgs).IsCanceled)
                {
                    this.Context.IsBusy = false;
                    this.Context.ExitOperation.DoExit();
                }
                else
                {
                    this.OnCommunicationHasError();
                }
            }
            else
            {
                this.OnCommunicationHasError();
            }
        }

        #endregion

        #region Read init information

        /// <summary>
        /// Read device information.
        /// </summary>
        /// <param name="onEntered">The callback action.</param>
        private void ReadInitInformation(ExecuteActionCallback onEntered)
        {
            // Only device information is read here; the update's result and args are passed
            // unchanged to onEntered on both outcomes.
            this.DevInfo.DataSource.Update(this.Context, (r1, arg1) =>
            {
                if (r1)
                {
                    onEntered(r1, arg1);
                }
                else
                {
                    onEntered(r1, arg1);
                }
            });
        }

        /// <summary>
        /// On read device information failed.
        /// </summary>
        /// <param name="args">The execute callback args.</param>
        private void OnReadInitInformationFailed(ExecuteActionCallbackArgs args)
        {
            // Both branches call OnCommunicationHasError, so every failure of this read is handled
            // the same way.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                this.OnCommunicationHasError();
            }
        }

        /// <summary>
        /// Init upload data: releases the user role and the write protection, writes back the
        /// values of an interrupted session (rollback file), then reads the initial device values.
        /// Each step runs only after the one before succeeded.
        /// </summary>
        protected override void InitUploadDatas()
        {
            // IsBusy is cleared by OnInitUploadDatasCompleted on success or by a cancel or exit
            // path in a failure handler.
            this.Context.IsBusy = true;
            var sequence = new ActionSequence();
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.ReleaseUserRole, FailedAct = this.OnReadUserRoleFailed });
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.ReleaseWriteProtect, FailedAct = this.OnReleaseWriteProtectFailed });
            // Rollback runs before the prognosis read, so the original values stored by
            // ReadPognosisInfo are the device values after rollback.
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.RollBackProcess, FailedAct = this.OnRollBackProcessFailed });
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.ReadInitInformation, FailedAct = this.OnReadInitInformationFailed });
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.ReadPognosisInfo, FailedAct = this.OnReadPognosisInfoFailed });
            // The last step may start its own inner sequence; the outer chain goes on only when
            // that step calls onEntered.
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.UpdateInitPrognosisDatas, FailedAct = this.OnReadFailed });
            sequence.OnSuccessCompleted = this.OnInitUploadDatasCompleted;
            sequence.Execute();
        }

        /// <summary>
        /// On update init device data completed
        /// </summary>
        private void OnInitUploadDatasCompleted()
        {
            // Rollback resets run after every read value is in place, so they overwrite the
            // current values with the original ones read in this chain.
            UpdateParameterDisplayValueFromRollBackFile();
            this.Context.IsBusy = false;
        }

        /// <summary>
        /// Empty override, so the base latch logic never runs in this view model.
        /// </summary>
        protected override void OnLatchExecute(object sender, EventArgs e)
        {
            //do nothing for HART
        }

        /// <summary>
        /// Empty override, so the base latch switch refresh never runs either.
        /// </summary>
        protected override void OnRefreshLatchSwitch(object sender, EventArgs e)
        {
            //do nothing for HART
        }

        #endregion

        #region Release user role

        /// <summary>
        /// Release the user role.
        /// </summary>
        /// <param name="onEntered">The callback action.</param>
        private void ReleaseUserRole(ExecuteActionCallback onEntered)
        {
            // Delegates to the context's user-role operations, which call onEntered when done.
            this.Context.UserRoleOperations.ReleaseUserRole(onEntered);
        }

        /// <summary>
        /// On read user role failed.
        /// </summary>
        /// <param name="args">The execute callback args.</param>
        private void OnReadUserRoleFailed(ExecuteActionCallbackArgs args)
        {
            // Communication errors are handled first; only a ReleaseUserRoleResultArgs with
            // IsCanceled closes the function quietly.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
                return;
            }

            if (args is ReleaseUserRoleResultArgs)
            {
                if ((args as ReleaseUserRoleResultArgs).IsCanceled)
                {
                    this.Context.IsBusy = false;
                    this.Context.CloseFunction();
                }
                else
                {
                    this.OnCommunicationHasError();
                }
            }
            else
            {
                this.OnCommunicationHasError();
            }

        }
        #endregion

        #region Read prognosis info
        /// <summary>
        /// Read prognosis info.
        /// </summary>
        /// <param name="onEntered">The callback action.</param>
        private void ReadPognosisInfo(ExecuteActionCallback onEntered)
        {
            // Reads all prognosis settings in one request; the trailing 3 is passed unchanged to
            // ProcessMessage.
            this.Context.ProcessMessage<ReadPrognosisInfoRequestMessage, ReadPrognosisInfoResponseMessage>(new ReadPrognosisInfoRequestMessage(), resp =>
            {
                if (resp.IsSucceed)
                {
                    // Each value is pushed into its data source first and then read back from that
                    // data source into Parameters, so Parameters hold the value in the form the
                    // data source keeps.
                    this.PrognosisExecuteVM.DataSource.UpdatePrognosisExecution(resp.PrognosisInfos.PrognosisExecution);
                    this.PrognosisExecuteVM.PrognosisExecutionValue = (uint)this.PrognosisExecuteVM.PrognosisExecutionItem.ItemValue;

                    this.PrognosisPeriodVM.DataSource.UpdatePrognosisPeriodValue(resp.PrognosisInfos.PrognosisPeriodValue);
                    // Original and current value get the same number, which marks the period as
                    // unchanged until the user edits it.
                    this.Context.Parameters.PrognosisPeriod.OriginalValue = this.PrognosisPeriodVM.DataSource.PrognosisPeriodValue;
                    this.Context.Parameters.PrognosisPeriod.Value = this.PrognosisPeriodVM.DataSource.PrognosisPeriodValue;

                    // Uses the period just read, so the timed refresh matches the device setting
                    // before any wave data is loaded.
                    this.UpdateTimedRefreshPeriod(this.PrognosisPeriodVM.DataSource.PrognosisPeriodValue);

                    this.PrognosisLevelVM.DataSource.UpdatePrognosisLevelValue(resp.PrognosisInfos.PrognosisLevelValue);
                    this.Context.Parameters.PrognosisLevel.OriginalValue = this.PrognosisLevelVM.DataSource.PrognosisLevelValue;
                    this.Context.Parameters.PrognosisLevel.Value = this.PrognosisLevelVM.DataSource.PrognosisLevelValue;

                    this.PrognosisAlarmTimeVM.DataSource.UpdatePrognosisAlarmTimeValue(resp.PrognosisInfos.PrognosisAlarmTimeValue);
                    this.Context.Parameters.PrognosisAlarmTime.OriginalValue = this.PrognosisAlarmTimeVM.DataSource.PrognosisAlarmTimeValue;
                    this.Context.Parameters.PrognosisAlarmTime.Value = this.PrognosisAlarmTimeVM.DataSource.PrognosisAlarmTimeValue;

                    // Device enum values go through ToUIType and are stored in Parameters as uint;
                    // UpdateParameterDisplayValueFromRollBackFile casts them back to the UI enums.
                    this.PrognosisSelectVM.DataSource.UpdatePrognosisSelectType(resp.PrognosisInfos.PrognosisSelectType.ToUIType());
                    this.Context.Parameters.CurrentPrognosisSelectedType.OriginalValue = (uint)this.PrognosisSelectVM.DataSource.PrognosisSelectType;
                    this.Context.Parameters.CurrentPrognosisSelectedType.Value = (uint)this.PrognosisSelectVM.DataSource.PrognosisSelectType;

                    this.PrognosisTypeVM.DataSource.UpdatePrognosisTypeType(resp.PrognosisInfos.PrognosisTypeType.ToUIType());
                    this.Context.Parameters.PrognosisTypeItem.OriginalValue = (uint)this.PrognosisTypeVM.DataSource.PrognosisTypeType;
                    this.Context.Parameters.PrognosisTypeItem.Value = (uint)this.PrognosisTypeVM.DataSource.PrognosisTypeType;

                    // The change-status checks run after all six values are set, so each compares
                    // matching original and current values.
                    this.PrognosisExecuteVM.CheckPrognosisExecutionItemStatus();
                    this.PrognosisPeriodVM.CheckPrognosisPeriodValueChangeStatus();
                    this.PrognosisLevelVM.CheckPrognosisLevelValueChangeStatus();
                    this.PrognosisAlarmTimeVM.CheckPrognosisAlarmTimeValueChangeStatus();
                    this.PrognosisSelectVM.CheckPrognosisSelectedItemStatus();
                    this.PrognosisTypeVM.CheckPrognosisTypeItemStatus();
                }

                // A new ExecuteActionCallbackArgs is passed instead of args taken from the
                // response, so the failure handler gets none of the response's error details.
                onEntered(resp.IsSucceed, new ExecuteActionCallbackArgs());
            }, 3);
        }

        /// <summary>
        /// On read pognosis info failed.
        /// </summary>
        /// <param name="args">The execute callback args.</param>
        private void OnReadPognosisInfoFailed(ExecuteActionCallbackArgs args)
        {
            // Unlike the release handlers, a non-communication failure here clears IsBusy and
            // exits the screen directly.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                this.Context.IsBusy = false;
                this.Context.ExitOperation.DoExit();
            }
        }

        /// <summary>
        /// On Read data failed
        /// </summary>
        /// <param name="args">execute callback arguments</param>
        private void OnReadFailed(ExecuteActionCallbackArgs args)
        {
            // Handles failure of the wave-data step in the same way as OnReadPognosisInfoFailed.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                this.Context.IsBusy = false;
                this.Context.ExitOperation.DoExit();
            }
        }

        #endregion

        #region Prognosis Execution
        /// <summary>
        /// Update init Prognosis datas
        /// </summary>
        /// <param name="onEntered">execute callback</param>
        private void UpdateInitPrognosisDatas(ExecuteActionCallback onEntered)
        {
            // Wave data is loaded only when the execution value read by ReadPognosisInfo equals 1;
            // for any other value the step succeeds at once without data.
            if (this.PrognosisExecuteVM.DataSource.PrognosisExecution == 1)
            {
                this.Context.IsBusy = true;
                // The execution status is raised after IsBusy is set, so the view refreshes it
                // while the data load runs.
                this.PrognosisExecuteVM.AsyncRaisePropertyChanged("ExecutionStatus");
                var sequence = new ActionSequence();

                // The selected prognosis type is copied to PrognosisData before any of the four
                // updaters starts.
                this.PrognosisData.PrognosisDataSelectedType = this.PrognosisSelectVM.PrognosisSelectedItem.ItemValue;
                // Four updaters run in this order: prognosis data, logging sensor data, prognosis
                // data values, and prognosis sensor data. A failure in any of them calls
                // OnActionFailed with the same wave-data error message, and this method does not
                // call onEntered on that path.
                sequence.ActItems.Add(new ActionSequenceItem()
                {
                    ExecuteAct = (callback) => 
                        {
                            this.PrognosisData.DataUpdater.Update(this.Context, callback);
                        },
                    FailedAct = (args) => 
                        {
                            this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData); 
                        }
                });

                sequence.ActItems.Add(new ActionSequenceItem()
                {
                    ExecuteAct = (callback) => 
                        {
                            this.SensorData.PrognosisloggingSensorDataUpdater.Update(this.Context, callback);
                        },
                    FailedAct = (args) => 
                        {
                            this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData); 
                        }
                });

                sequence.ActItems.Add(new ActionSequenceItem()
                {
                    ExecuteAct = (callback) => 
                        {
                            this.PrognosisData.PrognosisDataUpdater.Update(this.Context, callback);
                        },
                    FailedAct = (args) => 
                        {
                            this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData); 
                        }
                });

                sequence.ActItems.Add(new ActionSequenceItem()
                {
                    ExecuteAct = (callback) => 
                        {
                            this.SensorData.PrognosisSensorDataUpdater.Update(this.Context, callback);
                        },
                    FailedAct = (args) => 
                        {
                            this.OnActionFailed(args, Resources.ErrorMsg_FailedToUpdateWaveData); 
                        }
                });
                
                sequence.OnSuccessCompleted = () =>
                {
                    // Level-set and alarm-time data are refreshed only after all four updaters
                    // have finished.
                    this.RefreshLevelSetData();
                    this.RefreshAlarmTimeData();
                    this.Context.IsBusy = false;
                    this.HasWaveData = true;
                    // onEntered is called before the timer starts, so the outer chain continues
                    // before timed refresh begins.
                    onEntered(true, new ExecuteActionCallbackArgs());
                    this.StartTimedRefreshTimer();
                };
                sequence.Execute();
            }
            else
            {
                // No inner sequence runs here, so HasWaveData and the refresh timer stay as they
                // were.
                onEntered(true, new ExecuteActionCallbackArgs());
            }
        }
        #endregion

        #region Read Parameter Value
        private void UpdateParameterDisplayValueFromRollBackFile()
        {
            #region Prognosis
            // Example: with three rollback entries, the matching values are reset and
            // RefreshLevelSetData and RefreshAlarmTimeData each run three times, since they sit
            // inside the loop; an empty list runs neither.
            foreach (RollbackParameter item in this.Context.Parameters.rollBackFileParameters)
            {
                if (item.ParameterName.Equals(Resources.Label_Rollback_Prediction_Period))
                {
                    this.Context.Parameters.PrognosisPeriod.Value = this.Context.Parameters.PrognosisPeriod.OriginalValue;
                    this.PrognosisPeriodVM.DataSource.UpdatePrognosisPeriodValue(this.Context.Parameters.PrognosisPeriod.OriginalValue);
                    // A restored period also resets the timed refresh period, as ReadPognosisInfo
                    // does after its read.
                    this.UpdateTimedRefreshPeriod(this.PrognosisPeriodVM.DataSource.PrognosisPeriodValue);
                }
                else if (item.ParameterName.Equals(Resources.Label_Rollback_Prediction_Alarm_Time))
                {
                    this.Context.Parameters.PrognosisAlarmTime.Value = this.Context.Parameters.PrognosisAlarmTime.OriginalValue;
                    this.PrognosisAlarmTimeVM.DataSource.UpdatePrognosisAlarmTimeValue(this.Context.Parameters.PrognosisAlarmTime.OriginalValue);
                }
                else if (item.ParameterName.Equals(Resources.Label_Rollback_Prediction_Level))
                {
                    this.Context.Parameters.PrognosisLevel.Value = this.Context.Parameters.PrognosisLevel.OriginalValue;
                    this.PrognosisLevelVM.DataSource.UpdatePrognosisLevelValue(this.Context.Parameters.PrognosisLevel.OriginalValue);
                }
                else if (item.ParameterName.Equals(Resources.Label_Rollback_Prediction_Type))
                {
                    this.Context.Parameters.PrognosisTypeItem.Value = this.Context.Parameters.PrognosisTypeItem.OriginalValue;
                    // The uint kept in Parameters is cast back to the UI enum, reversing the cast
                    // made when the value was read.
                    this.PrognosisTypeVM.DataSource.UpdatePrognosisTypeType((PrognosisTypeTypes)this.Context.Parameters.PrognosisTypeItem.OriginalValue);
                }
                else if (item.ParameterName.Equals(Resources.Label_Rollback_Prediction_Select))
                {
                    this.Context.Parameters.CurrentPrognosisSelectedType.Value = this.Context.Parameters.CurrentPrognosisSelectedType.OriginalValue;
                    // The select type goes through the same uint-to-enum round trip as the
                    // prognosis type.
                    this.PrognosisSelectVM.DataSource.UpdatePrognosisSelectType((PrognosisSelectTypes)this.Context.Parameters.CurrentPrognosisSelectedType.OriginalValue);
                }
                // Runs for every rollback entry, including entries whose name matches none of the
                // labels above.
                this.RefreshLevelSetData();
                this.RefreshAlarmTimeData();
            }
            #endregion
        }
        #endregion
    }
}
