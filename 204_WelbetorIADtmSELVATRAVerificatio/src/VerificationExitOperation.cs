/*
 * Runs the exit steps of the HART verification function. When the context reports that a
 * verification is active, an ActionSequence restores write protection and then the user role, and
 * its success handler closes the function. Both the context and the write-back parameters are
 * required at construction. A private flag records that exit has finished or failed, so the next
 * DoExit call only clears the flag and does not run the sequence again. If either step fails, the
 * flag is set and the context is passed to the close-app exception process.
 */
namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART
{
    using System;
    using System.Threading;
    using Welbetor.IA.Device.AdvFunc.UI.Model;
    using Welbetor.IA.SELVATRA.Verification.UI;
    using Welbetor.IA.SELVATRA.Verification.UI.Model;
    using Welbetor.IA.SELVATRA.Verification.UI.Utility;

    /// <summary>
    /// Verification exit operation.
    /// </summary>
    public class VerificationExitOperation : ExitOperation
    {
        /// <summary>
        /// Set by OnExitCompleted and by both failure handlers. DoExit checks it first. A call that
        /// finds it set only resets it, so the call after that builds and runs the sequence again.
        /// </summary>
        private bool hasExited;

        /// <summary>
        /// Verification exit operation.
        /// </summary>
        /// <param name="context">VerificationFunctionContext instance.</param>
        /// <param name="parameters">WriteBackParameters instance.</param>
        public VerificationExitOperation(VerificationFunctionContext context, WriteBackParameters parameters)
        {
            // Both arguments are checked before any property is assigned, so a null argument stops
            // construction before any state is stored.
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            this.Context = context;
            this.Parameters = parameters;
        }

        /// <summary>
        /// Gets parameter instance.
        /// </summary>
        public WriteBackParameters Parameters
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets raw instance.
        /// </summary>
        public VerificationFunctionContext Context
        {
            get;
            private set;
        }

        /// <summary>
        /// Do exiting operation.
        /// </summary>
        public override void DoExit()
        {
            if (!this.hasExited)
            {
                // Busy is raised before the steps start. Only OnExitCompleted clears it; the
                // failure handlers leave it set or set it again.
                this.Context.IsBusy = true;
                var action = new ActionSequence();

                // The write-protect item is added before the role item, so write protection comes
                // first in ActItems and the role rollback second.
                if (this.Context.IsInVerification)
                {
                    ActionSequenceItem item = new ActionSequenceItem
                    {
                        ExecuteAct = this.SetWriteProtect,
                        FailedAct = this.OnSetWriteProtectFailed
                    };
                    action.ActItems.Add(item);

                    ActionSequenceItem roleItem = new ActionSequenceItem
                    {
                        ExecuteAct = this.RollbackUserRole,
                        FailedAct = this.OnRollbackUserRoleFailed
                    };

                    action.ActItems.Add(roleItem);
                }

                // When no verification is active, no items are added and this completion handler
                // is the only thing attached to the sequence.
                action.OnSuccessCompleted = this.OnExitCompleted;
                action.Execute();
                return;
            }

            // Reached only when an earlier exit finished or failed. Clearing the flag lets a later
            // DoExit run the steps again.
            this.hasExited = false;
        }

        /// <summary>
        /// Uses the context's UserRoleOperations. With VerificationUserRoleOperation, a PIN is
        /// written back only if one was written while the role was being released.
        /// </summary>
        private void RollbackUserRole(ExecuteActionCallback onEntered)
        {
            this.Context.UserRoleOperations.SetUserRole(onEntered);
        }

        private void OnRollbackUserRoleFailed(ExecuteActionCallbackArgs args)
        {
             // Both branches do the same thing: mark exit as done, start the busy UI, set IsBusy
             // and hand the context to the close-app exception process.
             if(args.HasCommunicatinError)
             {
                 this.hasExited = true;
                 this.Context.StartUIBusy();
                 this.Context.IsBusy = true;
                 ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
             }
             else
             {
                 this.hasExited = true;
                 this.Context.StartUIBusy();
                 this.Context.IsBusy = true;
                 ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
             }
        }

        /// <summary>
        /// Passes the sequence callback to the context's write-protect operator, which reports the
        /// outcome through it.
        /// </summary>
        private void SetWriteProtect(ExecuteActionCallback onEntered)
        {
            this.Context.WriteProtectOperator.SetWriteProtect(onEntered);
        }

        /// <summary>
        /// On failure, exit is marked done and the close-app exception process is shown. Unlike the
        /// role failure handler, the busy state is not touched here.
        /// </summary>
        private void OnSetWriteProtectFailed(ExecuteActionCallbackArgs args)
        {
            if (args.HasCommunicatinError)
            {
                this.hasExited = true;
                ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
            }
            else
            {
                this.hasExited = true;
                ConnectionErrorMessageUtility.ShowExceptionProcessCloseApp(this.Context);
            }
        }

        /// <summary>
        /// Do exit operation when complete exit logic
        /// </summary>
        public void OnExitCompleted()
        {
            // The flag is set before CloseFunction, so any DoExit call made during or after
            // closing only resets the flag.
            this.hasExited = true;
            this.Context.CloseFunction();
            // IsBusy stays true for 200 ms after CloseFunction returns and is then cleared.
            Thread.Sleep(200);
            this.Context.IsBusy = false;
        }

        /// <summary>
        /// Communications has error.
        /// </summary>
        protected virtual void OnCommunicationHasError()
        {
        }
    }
}
