/*
 * Prepares the HART wave monitor by running a four-step ActionSequence when its data is
 * initialised. Each step has its own failure handler. A failure handler either ends the function
 * when the user canceled, or reports a communication error. On success, values named in the
 * rollback file are put back on display. When the noise balance mode is manual, automatic
 * noise-ratio refresh then starts and busy is cleared. IsInMaintenance is set here as write
 * protection is released, and it tells MaintenanceExitOperation later to restore the protection
 * and the user role.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.ViewModel
{
    public class HartWaveMonitorViewModel : Welbetor.IA.SELVATRA.Maintenance.UI.ViewModel.WaveMonitorViewModel
    {
        /// <summary>
        /// Uses an as cast, so this is null when the context holds an exception operation of
        /// another type.
        /// </summary>
        public Model.MaintenanceExceptionOperation HartExceptionOperation
        {
            get { return Context.ExceptionOperation as Model.MaintenanceExceptionOperation; }
        }

        private void ReleaseWriteProtect(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallback onEntered)
        {
            // Set before the release is attempted, so even a failed or canceled release makes the
            // exit restore write protection.
            Context.IsInMaintenance = true;
            Context.WriteProtectOperator.ReleaseWriteProtect(onEntered);
        }

        private void OnReleaseWriteProtectFailed(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallbackArgs args)
        {
            if (args.HasCommunicatinError)
            {
                OnCommunicationHasError();
                return;
            }
            var releaseWpArgs = args as Welbetor.IA.Device.AdvFunc.UI.Model.ReleaseWriteProtectResultArgs;
            if (releaseWpArgs != null)
            {
                // On cancel, busy is cleared and the full exit runs, which sets write protection
                // again because IsInMaintenance is already true.
                if (releaseWpArgs.IsCanceled)
                {
                    Context.IsBusy = false;
                    Context.ExitOperation.DoExit();
                    return;
                }
                OnCommunicationHasError();
            }
            else
            {
                OnCommunicationHasError();
            }
        }

        private void ReadInitInformation(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallback onEntered)
        {
            // The reads are nested so each starts only after the previous one succeeded. The first
            // failure passes its own flag and args to onEntered, so the callback runs exactly
            // once.
            DevInfo.DataSource.Update(Context, (l, arg1) =>
            {
                if (l)
                {
                    TLA.DataSource.Update(Context, (l2, arg2) =>
                    {
                        if (l2)
                        {
                            // Original and current value both take the device value, so the
                            // session starts with no pending change for TLA.
                            Context.Parameters.TLA.OriginalValue = TLA.DataSource.TLAValue;
                            Context.Parameters.TLA.Value = TLA.DataSource.TLAValue;
                            TLA.CheckTLADisplayValueChangeStatus();
                            NoiseRatio.DataSource.Update(Context, (l3, arg3) =>
                            {
                                if (l3)
                                {
                                    // Mode and ratio are set in the same way as TLA: both original
                                    // and current values come from the device.
                                    Context.Parameters.NoiseBalanceMode.OriginalValue = NoiseRatio.DataSource.NoiseBalanceMode;
                                    Context.Parameters.NoiseRatio.OriginalValue = NoiseRatio.DataSource.NoiseRatio;
                                    Context.Parameters.NoiseBalanceMode.Value = NoiseRatio.DataSource.NoiseBalanceMode;
                                    Context.Parameters.NoiseRatio.Value = NoiseRatio.DataSource.NoiseRatio;
                                    NoiseRatio.CheckNoiseRatioDisplayChangeStatus();
                                }
                                // Called whether or not the noise-ratio read succeeded, passing on
                                // its result.
                                onEntered(l3, arg3);
                            });
                        }
                        else
                        {
                            onEntered(l2, arg2);
                        }
                    });
                }
                else
                {
                    onEntered(l, arg1);
                }
            });
        }

        private void OnReadInitInformationFailed(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallbackArgs args)
        {
            if (args.HasCommunicatinError)
            {
                OnCommunicationHasError();
                return;
            }
            // Both branches report a communication error, so any failure while reading is handled
            // the same way.
            OnCommunicationHasError();
        }

        private void ReleaseUserRole(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallback onEntered)
        {
            Context.UserRoleOperations.ReleaseUserRole(onEntered);
        }

        private void OnReadUserRoleFailed(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallbackArgs args)
        {
            if (args.HasCommunicatinError)
            {
                OnCommunicationHasError();
                return;
            }
            var releaseRoleArgs = args as Welbetor.IA.SELVATRA.Maintenance.UI.Model.ReleaseUserRoleResultArgs;
            if (releaseRoleArgs != null)
            {
                // Role release is the first step, so IsInMaintenance has not been set yet; a
                // cancel closes the function directly instead of running the exit sequence.
                if (releaseRoleArgs.IsCanceled)
                {
                    Context.IsBusy = false;
                    Context.CloseFunction();
                    return;
                }
                OnCommunicationHasError();
            }
            else
            {
                OnCommunicationHasError();
            }
        }

        /// <summary>
        /// Init upload data: releases the user role and the write protection, writes back the
        /// values of an interrupted session (rollback file), then reads the initial device values.
        /// Each step runs only after the one before succeeded.
        /// </summary>
        protected override void InitUploadDatas()
        {
            // Busy stays set until OnInitUploadDatasCompleted or one of the cancel paths clears
            // it.
            Context.IsBusy = true;
            var sequence = new Welbetor.IA.Device.AdvFunc.UI.Model.ActionSequence();
            sequence.ActItems.Add(new Welbetor.IA.Device.AdvFunc.UI.Model.ActionSequenceItem() { ExecuteAct = ReleaseUserRole, FailedAct = OnReadUserRoleFailed });
            sequence.ActItems.Add(new Welbetor.IA.Device.AdvFunc.UI.Model.ActionSequenceItem() { ExecuteAct = ReleaseWriteProtect, FailedAct = OnReleaseWriteProtectFailed });
            sequence.ActItems.Add(new Welbetor.IA.Device.AdvFunc.UI.Model.ActionSequenceItem() { ExecuteAct = RollBackProcess, FailedAct = OnRollBackProcessFailed });
            sequence.ActItems.Add(new Welbetor.IA.Device.AdvFunc.UI.Model.ActionSequenceItem() { ExecuteAct = ReadInitInformation, FailedAct = OnReadInitInformationFailed });
            sequence.OnSuccessCompleted = OnInitUploadDatasCompleted;
            sequence.Execute();
        }

        private void OnInitUploadDatasCompleted()
        {
            // Rollback values are applied first, so a noise balance mode restored from the file
            // decides whether automatic refresh starts.
            UpdateParameterDisplayValueFromRollBackFile();
            if (Context.Parameters.NoiseBalanceMode.Value == Welbetor.IA.SELVATRA.Maintenance.Datatypes.NoiseBalanceModes.Manual)
            {
                NoiseRatio.StartRefreshNoiseRatioAuto();
            }
            Context.IsBusy = false;
        }

        private void UpdateParameterDisplayValueFromRollBackFile()
        {
            // Entries are matched by their localized label. A noise mode or noise ratio entry
            // resets both mode and ratio to their originals, so a file with both labels applies
            // the same reset twice.
            foreach (var rbParameter in Context.Parameters.rollBackFileParameters)
            {
                if (rbParameter.ParameterName.Equals(Welbetor.IA.SELVATRA.Maintenance.Resources.Resources.Label_Rollback_Noise_Balance_Mode)
                    || rbParameter.ParameterName.Equals(Welbetor.IA.SELVATRA.Maintenance.Resources.Resources.Label_Rollback_Noise_Ratio))
                {
                    Context.Parameters.NoiseBalanceMode.Value = Context.Parameters.NoiseBalanceMode.OriginalValue;
                    Context.Parameters.NoiseRatio.Value = Context.Parameters.NoiseRatio.OriginalValue;
                    NoiseRatio.DataSource.UpdateNoiseRatioValue(Context.Parameters.NoiseBalanceMode.OriginalValue, Context.Parameters.NoiseRatio.OriginalValue);
                    NoiseRatio.NoiseRaitoSetType = Context.Parameters.NoiseBalanceMode.OriginalValue;
                }
                else if (rbParameter.ParameterName.Equals(Welbetor.IA.SELVATRA.Maintenance.Resources.Resources.Label_Rollback_TLA))
                {
                    Context.Parameters.TLA.Value = Context.Parameters.TLA.OriginalValue;
                    // The data source is updated too, so the TLA view shows the reset value and
                    // not only the model.
                    TLA.DataSource.UpdateTLAValue(Context.Parameters.TLA.OriginalValue);
                }
            }
        }
    }
}
