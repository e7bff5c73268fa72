/*
 * Wraps a RepeatActionWorker so a function can run a repeated action. The owner sets
 * InitializeRepeatAction and ExecuteRepeatActionOneTime before the first start, then learns of the
 * end through RepeatTestWorkerCompleted, whose argument says whether it was canceled. The worker
 * is created on the first start and reused after that.
 */
using System;
using Welbetor.IA.SELVATRA.Verification.Resources;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    class ExecuteRepeatActionWorker
    {
        protected bool hasCommunicationError = false;
        protected bool functionClose = false;

        protected RepeatActionWorker writeSettingValueWorker;
        protected object lock_object = new object();

        private VerificationFunctionContext functionContext;

        /// <summary>
        /// Public delegate field set by the owner; it is read under lock_object before being
        /// called.
        /// </summary>
        public Action<RepeatActionResultArgs> RepeatTestWorkerCompleted;

        public System.Action InitializeRepeatAction { get; set; }
        public System.Action<System.Action<RepeatActionEventArgs>> ExecuteRepeatActionOneTime { get; set; }

        public VerificationFunctionContext FunctionContext { get { return functionContext; } }

        public ExecuteRepeatActionWorker(VerificationFunctionContext funcContext)
        {
            this.functionContext = funcContext;
        }

        #region Write Setting Value Worker

        public virtual bool IsWorkerBusy()
        {
            return writeSettingValueWorker != null && writeSettingValueWorker.IsBusy;
        }

        /// <summary>
        /// Start the repeat action worker, or run the action at once if the worker already exists.
        /// </summary>
        public virtual void StartWriteSettingValue()
        {
            // With an existing worker, this flag asks a running loop to do its next run at once.
            // If the loop has already ended, StartWorker clears the flag, and the fresh loop runs
            // immediately anyway.
            if (writeSettingValueWorker != null)
            {
                writeSettingValueWorker.GoToExecuteImmediately();
            }

            if (writeSettingValueWorker == null)
            {
                // The delegates are captured only here. Setting InitializeRepeatAction or
                // ExecuteRepeatActionOneTime after the first start does not change what this
                // worker runs.
                writeSettingValueWorker = new RepeatActionWorker(
                    this.ExecuteRepeatActionOneTime,
                    OnWriteSetttingValueCompleted,
                    InitializeRepeatAction);
            }

            writeSettingValueWorker.StartWorker();
        }

        protected virtual void OnWriteSetttingValueCompleted(RepeatActionResultArgs e)
        {
            RaiseWriteSetttingValueCompleted(e);
        }

        /// <summary>
        /// Cancel the repeat action worker.
        /// </summary>
        public virtual void CancelWorker()
        {
            if (writeSettingValueWorker != null && writeSettingValueWorker.IsBusy)
            {
                writeSettingValueWorker.CancelWorker();
            }
        }
        #endregion

        #region RaiseEvent

        protected virtual void RaiseWriteSetttingValueCompleted(RepeatActionResultArgs e)
        {
            // Calling a local copy ensures that the handler checked for null is the one invoked.
            Action<RepeatActionResultArgs> handler = null;
            lock (lock_object)
            {
                handler = RepeatTestWorkerCompleted;
            }

            if (handler != null)
            {
                handler(e);
            }
        }
        #endregion
    }
}
