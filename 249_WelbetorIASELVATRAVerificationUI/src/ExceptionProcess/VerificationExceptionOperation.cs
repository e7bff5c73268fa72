using System;

namespace Welbetor.IA.SELVATRA.Verification.UI.ExceptionProcess
{
    /// <summary>
    /// Verification function exception handle operation
    /// </summary>
    public class VerificationExceptionOperation : ExceptionOperation
    {
        /// <summary>
        /// Gets the UI of verification exception operation
        /// </summary>
        public ExceptionOperationUI UI { get; private set; }

        /// <summary>
        /// Gets the target function context
        /// </summary>
        public VerificationFunctionContext FunctionContext { get; private set; }

        /// <summary>
        /// Initializes a new instance of VerificationExceptionOperation class
        /// </summary>
        /// <param name="ui">the target UI of verification exception operation</param>
        /// <param name="functionContext">the target function context</param>
        public VerificationExceptionOperation(ExceptionOperationUI ui, VerificationFunctionContext functionContext)
        {
            // Both dependencies are required, so a missing one fails here at construction rather
            // than later on the UI thread.
            if (ui == null)
            {
                throw new ArgumentNullException("ui");
            }

            if (functionContext == null)
            {
                throw new ArgumentNullException("functionContext");
            }

            this.UI = ui;
            this.FunctionContext = functionContext;
        }

        /// <summary>
        /// Enter the exception operation
        /// </summary>
        /// <param name="onEntered">callback after entered</param>
        public override void EnterExceptionOperation(Action<bool, ExceptionOperationCallbackArgs> onEntered)
        {
            // Nothing is shown and onEntered is not invoked while the context reports the dialog
            // as already shown.
            if (!FunctionContext.IsShowedExceptionDialog)
            {
                // The dialog and onEntered both run on the UI thread, and only after the dialog
                // closes.
                FunctionContext.UIThreadBeginInvoke(() =>
                {
                    bool? result = ShowChangeParametersDlg();
                    if (result == true)
                    {
                        OnOK(onEntered);
                    }
                    else
                    {
                        OnCancel(onEntered);
                    }
                    // Cleared only after onEntered returns, so the flag keeps its value while the
                    // callback runs.
                    FunctionContext.IsShowedExceptionDialog = false;
                });
            }
        }

        /// <summary>
        /// Invoke the operation when user press OK button in confirm dailog
        /// </summary>
        /// <param name="onEntered">callback after entered</param>
        private void OnOK(Action<bool, ExceptionOperationCallbackArgs> onEntered)
        {
            // Reports the operation as not entered and canceled, with no communication error.
            onEntered.Invoke(false, new ExceptionOperationCallbackArgs { HasCommunicatinError = false, IsCanceled = true });
        }

        /// <summary>
        /// Invoke the operation when user press Close button in confirm dailog
        /// </summary>
        private void OnCancel(Action<bool, ExceptionOperationCallbackArgs> onEntered)
        {
            onEntered.Invoke(false, new ExceptionOperationCallbackArgs { HasCommunicatinError = false, IsCanceled = true });
        }

        /// <summary>
        /// Show CanNotChangeConfirmDlg dialog
        /// </summary>
        /// <returns>result of dialog</returns>
        protected virtual bool? ShowErrorConfirmDlg()
        {
            return this.UI.ShowErrorConfirmDlg();
        }

        /// <summary>
        /// Show ChangeParametersInfoDlg dialog
        /// </summary>
        /// <returns>result of dialog</returns>
        protected virtual bool? ShowChangeParametersDlg()
        {
            // Virtual so a subclass can replace the dialog, for example where no real UI is
            // available.
            return this.UI.ShowChangeParametersDlg();
        }
    }
}
