/*
 * Prepares the HART frequency analyzer screen through one chained start-up sequence. The sequence
 * releases the user role and the device write protection, runs the rollback step, reads device
 * information, signal level and noise ratio, and then reads the fluid type and nominal size used
 * by the sub-band display. Each step reports through an ExecuteActionCallback, and a failed step
 * goes to its paired handler. That handler either reports a communication error or, when the user
 * canceled, clears IsBusy and exits or closes the function. After the last step, the sub-band view
 * is refreshed, rollback-file parameters are reset to their read values, and automatic noise ratio
 * refresh starts in Auto mode.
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

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.ViewModel
{
    /// <summary>
    /// HART variant of the frequency analyzer view model: it overrides InitUploadDatas and keeps
    /// its own step and failure methods private.
    /// </summary>
    public class HartFrequencyAnalyzerViewModel : FrequencyAnalyzerViewModel
    {
        #region Properties

        /// <summary>
        /// Uses an 'as' cast, so this is null when the context's exception operation is not a
        /// MaintenanceExceptionOperation.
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
            // The maintenance flag is raised before the release request is sent, and nothing in
            // this class clears it when the release fails.
            this.Context.IsInMaintenance = true;
            this.Context.WriteProtectOperator.ReleaseWriteProtect(onEntered);
        }

        /// <summary>
        /// On release write protect status failed.
        /// </summary>
        /// <param name="args">The execute callback args.</param>
        private void OnReleaseWriteProtectFailed(ExecuteActionCallbackArgs args)
        {
            // A communication error is handled first, so a canceled result that also carries a
            // communication error is reported as an error, not treated as a cancel.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
                return;
            }

            if (args is ReleaseWriteProtectResultArgs)
            {
                // A cancel here leaves the screen through ExitOperation.DoExit, while a cancel of
                // the user-role release calls CloseFunction instead.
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
        /// Read signal level and noise ratio info.
        /// </summary>
        /// <param name="onEntered">The callback action.</param>
        private void ReadInitInformation(ExecuteActionCallback onEntered)
        {
            // Runs three reads in a fixed chain: device info, then signal level, then noise ratio;
            // each read starts only from the success branch of the previous one, and the first
            // failure forwards its own result and args to onEntered.
            this.DevInfo.DataSource.Update(this.Context, (r1, arg1) =>
            {
                if (r1)
                {
                    this.SignalLevel.DataSource.Update(this.Context, (r2, arg2) =>
                    {
                        if (r2)
                        {
                            // Original and current values are set to the same device value, so
                            // right after the read the parameter counts as unchanged; the
                            // change-status check below then sees no edit.
                            this.Context.Parameters.SignalLevel.OriginalValue = this.SignalLevel.DataSource.SignalLevel;
                            this.Context.Parameters.SignalLevel.Value = this.SignalLevel.DataSource.SignalLevel;
                            this.SignalLevel.CheckSignalLevelValueChangeStatus();

                            this.NoiseRatio.DataSource.Update(this.Context, (r3, arg3) =>
                            {
                                if (r3)
                                {
                                    // Noise balance mode and noise ratio are stored as a pair,
                                    // both as original and current value, before the display
                                    // change status is checked.
                                    this.Context.Parameters.NoiseBalanceMode.OriginalValue = this.NoiseRatio.DataSource.NoiseBalanceMode;
                                    this.Context.Parameters.NoiseRatio.OriginalValue = this.NoiseRatio.DataSource.NoiseRatio;
                                    this.Context.Parameters.NoiseBalanceMode.Value = this.NoiseRatio.DataSource.NoiseBalanceMode;
                                    this.Context.Parameters.NoiseRatio.Value = this.NoiseRatio.DataSource.NoiseRatio;
                                    this.NoiseRatio.CheckNoiseRatioDisplayChangeStatus();
                                }

                                // Called for both outcomes of the last read, so the sequence
                                // receives the noise ratio result as the result of the whole step.
                                onEntered(r3, arg3);
                            });
                        }
                        else
                        {
                            onEntered(r2, arg2);
                        }
                    });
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
            // Both branches end in OnCommunicationHasError, so every failure of the init read is
            // reported the same way.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                this.OnCommunicationHasError();
            }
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
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
                return;
            }

            if (args is ReleaseUserRoleResultArgs)
            {
                // Only a ReleaseUserRoleResultArgs can signal a cancel; any other failing args
                // type is reported as a communication error.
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

        #region Read Parameter Value

        /// <summary>
        /// Init upload data: releases the user role and the write protection, writes back the
        /// values of an interrupted session (rollback file), then reads the initial device values.
        /// Each step runs only after the one before succeeded.
        /// </summary>
        protected override void InitUploadDatas()
        {
            // IsBusy stays true for the whole chain and is cleared in OnInitUploadDatasCompleted
            // or by a cancel handler.
            this.Context.IsBusy = true;
            var sequence = new ActionSequence();
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.ReleaseUserRole, FailedAct = this.OnReadUserRoleFailed });
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.ReleaseWriteProtect, FailedAct = this.OnReleaseWriteProtectFailed });
            // The rollback step comes before ReadInitInformation, so the original values read
            // there are the device values after any rollback writes.
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.RollBackProcess, FailedAct = this.OnRollBackProcessFailed });
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.ReadInitInformation, FailedAct = this.OnReadInitInformationFailed });
            sequence.ActItems.Add(new ActionSequenceItem() { ExecuteAct = this.ReadSubBandConditionInfo, FailedAct = this.OnReadSubBandConditionInfoFailed });
            sequence.OnSuccessCompleted = this.OnInitUploadDatasCompleted;
            sequence.Execute();
        }

        /// <summary>
        /// On update init device data completed
        /// </summary>
        private void OnInitUploadDatasCompleted()
        {
            #region SubBand
            // WaveData.FluidType and NominalSize were set by the last step of the sequence before
            // this refresh runs.
            this.WaveData.RefreshSubBand();
            #endregion

            // Runs before the Auto check below, so that check reads the noise balance mode after
            // any rollback reset.
            UpdateParameterDisplayValueFromRollBackFile();

            #region FreqAn
            if (this.Context.Parameters.NoiseBalanceMode.Value == NoiseBalanceModes.Auto)
                this.NoiseRatio.StartRefreshNoiseRatioAuto();
            #endregion

            this.Context.IsBusy = false;
        }

        private void UpdateParameterDisplayValueFromRollBackFile()
        {
            #region UpdateParameterDisplayValueFromRollBackFile
            // Example: if the rollback list holds entries for noise ratio and signal level, both
            // noise values and the signal level are reset from their original values; an empty
            // list leaves everything as read.
            foreach (RollbackParameter item in this.Context.Parameters.rollBackFileParameters)
            {
                // Either noise label resets both noise values together, so if both labels are
                // present the same reset simply runs twice.
                if (item.ParameterName.Equals(Resources.Label_Rollback_Noise_Balance_Mode) ||
                    item.ParameterName.Equals(Resources.Label_Rollback_Noise_Ratio))
                {
                    this.Context.Parameters.NoiseBalanceMode.Value = this.Context.Parameters.NoiseBalanceMode.OriginalValue;
                    this.Context.Parameters.NoiseRatio.Value = this.Context.Parameters.NoiseRatio.OriginalValue;
                    // The data source and the display type get the original values too, so the
                    // view matches the parameters and not an earlier edit.
                    this.NoiseRatio.DataSource.UpdateNoiseRatioValue(this.Context.Parameters.NoiseBalanceMode.OriginalValue, this.Context.Parameters.NoiseRatio.OriginalValue);
                    this.NoiseRatio.NoiseRaitoSetType = this.Context.Parameters.NoiseBalanceMode.OriginalValue;
                }
                else if (item.ParameterName.Equals(Resources.Label_Rollback_Signal_Level))
                {
                    // Signal level gets the same reset as the noise values: the current value
                    // returns to the read value and the data source is updated to match.
                    this.Context.Parameters.SignalLevel.Value = this.Context.Parameters.SignalLevel.OriginalValue;
                    this.SignalLevel.DataSource.UpdateSignalLevelValue(this.Context.Parameters.SignalLevel.OriginalValue);
                }
            }
            #endregion
        }
        #endregion

        #region Read sub band condition information

        /// <summary>
        /// Read fluid type and nominal size.
        /// </summary>
        /// <param name="onEntered">The callback action.</param>
        private void ReadSubBandConditionInfo(ExecuteActionCallback onEntered)
        {
            // Sends one request and handles the response in the callback; the trailing 3 is passed
            // unchanged to ProcessMessage.
            this.Context.ProcessMessage<ReadSubBandConditionInfoRequestMessage, ReadSubBandConditionInfoResponseMessage>(new ReadSubBandConditionInfoRequestMessage(), resp =>
            {
                resp.ExecuteResponseCallBack((ProcessCallBack, args) =>
                {
                    if (ProcessCallBack)
                    {
                        // WaveData fields change only when the response callback reports success;
                        // on failure they keep their previous values.
                        this.WaveData.FluidType = resp.FluidTypeValue;
                        this.WaveData.NominalSize = resp.NominalSizeValue;
                    }
                    // onEntered is called on both outcomes, passing the response's own result and
                    // args to the sequence.
                    onEntered(ProcessCallBack, args);
                });
            }, 3);
        }

        /// <summary>
        /// On read sub band condition info failed.
        /// </summary>
        /// <param name="args">The execute callback args.</param>
        private void OnReadSubBandConditionInfoFailed(ExecuteActionCallbackArgs args)
        {
            // Both branches call OnCommunicationHasError, so a failed sub-band read is always
            // reported as a communication error.
            if (args.HasCommunicatinError)
            {
                this.OnCommunicationHasError();
            }
            else
            {
                this.OnCommunicationHasError();
            }

        }

        #endregion

    }
}
