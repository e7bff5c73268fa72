namespace Welbetor.IA.SELVATRA.Verification.UI.ExceptionProcess
{
    using System.Windows;
    using VerificationResources = Welbetor.IA.SELVATRA.Verification.Resources.Resources;

    /// <summary>
    /// The dialogs of the connection error handling, shown through the frame's message box.
    /// </summary>
    public class ExceptionOperationUI
    {
        public VerificationFunctionContext Context { get; private set; }

        public ExceptionOperationUI(VerificationFunctionContext context)
        {
            this.Context = context;
        }

        /// <summary>
        /// Asks the user to confirm the error; true for OK.
        /// </summary>
        public bool? ShowErrorConfirmDlg()
        {
            return this.Context.UIFrame.ShowMessageBox(VerificationResources.Label_ErrorOccurred, VerificationResources.Caption_Verification_Tool, MessageBoxButton.OKCancel) == MessageBoxResult.OK;
        }

        /// <summary>
        /// Tells the user that the connection to the device failed. While the message is shown,
        /// the context reports the dialog as shown, so a second error shows no second message.
        /// </summary>
        public bool? ShowChangeParametersDlg()
        {
            this.Context.IsShowedExceptionDialog = true;
            return this.Context.UIFrame.ShowMessageBox(VerificationResources.Message_Connection_Error_Check_Close_Tool, VerificationResources.Caption_Verification_Tool, MessageBoxButton.OK) == MessageBoxResult.OK;
        }
    }
}
