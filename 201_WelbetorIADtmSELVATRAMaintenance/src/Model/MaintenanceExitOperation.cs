/*
 * Runs the exit of a maintenance function as an ActionSequence. When the context is still in
 * maintenance, it queues setting the write protection and then restoring the user role, in that
 * order. Any failure in these steps goes to the context's communication-error handling.
 * OnExitCompleted is the success handler: it closes the function, leaves maintenance and deletes
 * the rollback file.
 */
using System;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Model
{
    public class MaintenanceExitOperation : Welbetor.IA.Device.AdvFunc.UI.Model.ExitOperation
    {
        public Welbetor.IA.SELVATRA.Maintenance.UI.MaintenanceFunctionContext Context { get; private set; }
        public Welbetor.IA.SELVATRA.Maintenance.UI.Model.WriteBackParameters Parameters { get; private set; }
        private bool hasExited = false;

        public MaintenanceExitOperation(Welbetor.IA.SELVATRA.Maintenance.UI.MaintenanceFunctionContext context, Welbetor.IA.SELVATRA.Maintenance.UI.Model.WriteBackParameters parameters)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            Context = context;
            Parameters = parameters;
        }

        /// <summary>
        /// Busy is set before any step starts and is not cleared in this class.
        /// </summary>
        public override void DoExit()
        {
            if (!hasExited)
            {
                Context.IsBusy = true;
                var actionSeq = new Welbetor.IA.Device.AdvFunc.UI.Model.ActionSequence();
                // Restoring write protection and the user role is only needed after maintenance
                // was entered; the wave monitor sets IsInMaintenance when it begins releasing the
                // protection.
                if (Context.IsInMaintenance)
                {
                    actionSeq.ActItems.Add(
                        new Welbetor.IA.Device.AdvFunc.UI.Model.ActionSequenceItem
                        {
                            ExecuteAct = SetWriteProtect,
                            FailedAct = OnSetWriteProtectFailed
                        });
                    actionSeq.ActItems.Add(
                        new Welbetor.IA.Device.AdvFunc.UI.Model.ActionSequenceItem
                        {
                            ExecuteAct = RollbackUserRole,
                            FailedAct = OnRollbackUserRoleFailed
                        });
                }
                actionSeq.OnSuccessCompleted = OnExitCompleted;
                actionSeq.Execute();
            }
        }

        private void ReleaseWriteProtect(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallback onEntered)
        {
            Context.WriteProtectOperator.ReleaseWriteProtect(onEntered);
        }

        private void OnReleaseWriteProtectFailed(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallbackArgs args)
        {
            // The handler expects ReleaseWriteProtectResultArgs; with a communication error it
            // reports the error, otherwise it only closes the function.
            if ((args as Welbetor.IA.Device.AdvFunc.UI.Model.ReleaseWriteProtectResultArgs).HasCommunicatinError)
            {
                OnCommunicationHasError();
            } else
            {
                Context.CloseFunction();
            }
        }

        private void RollbackUserRole(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallback onEntered)
        {
            Context.UserRoleOperations.SetUserRole(onEntered);
        }

        /// <summary>
        /// Both branches report a communication error, so any failure to restore the role is
        /// handled the same way.
        /// </summary>
        private void OnRollbackUserRoleFailed(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallbackArgs args)
        {
            if (args.HasCommunicatinError)
            {
                OnCommunicationHasError();
                return;
            }
            OnCommunicationHasError();
        }

        private void SetWriteProtect(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallback onEntered)
        {
            Context.WriteProtectOperator.SetWriteProtect(onEntered);
        }

        private void OnSetWriteProtectFailed(Welbetor.IA.Device.AdvFunc.UI.Model.ExecuteActionCallbackArgs args)
        {
            if (args.HasCommunicatinError)
            {
                OnCommunicationHasError();
                return;
            }
            // A failure without a communication error is marked as one on the shared args before
            // being reported.
            args.HasCommunicatinError = true;
            OnCommunicationHasError();
        }

        /// <summary>
        /// The function is closed first, then maintenance is cleared and the rollback file removed,
        /// so a later exit skips the protection and role steps.
        /// </summary>
        public void OnExitCompleted()
        {
            Context.CloseFunction();
            Context.IsInMaintenance = false;
            Context.Parameters.DeleteRollBackFile();
        }

        /// <summary>
        /// Virtual hook that forwards to the context, so a subclass can change how communication
        /// errors are handled.
        /// </summary>
        protected virtual void OnCommunicationHasError()
        {
            Context.OnCommunicationHasError();
        }
    }
}
