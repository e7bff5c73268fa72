/*
 * Shows connection-error message boxes without blocking the caller. Each of the three methods
 * wraps a dialog in an Action delegate, starts it with BeginInvoke and returns at once. When the
 * user answers OK, the delegate either cancels the given wizard or asks the function behind
 * context.UiFunctionComponent to close. The two close methods differ only in the message text they
 * show.
 */
using System.Windows;
using Welbetor.IA.Rcct.ErrorHandle;
using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Model
{
    public static class ConnectionErrorMessageUtility
    {
        /// <summary>
        /// Shows a return initialized message.
        /// </summary>
        /// <param name="context">VerificationFunctionContext</param>
        /// <param name="wizard">wizard object.</param>
        public static void ReturnInitailezedUI(VerificationFunctionContext context, Wizard wizard)
        {
            // The lambda captures context, and here also wizard, so both must stay usable until
            // the user dismisses the box. That can happen long after this method has returned.
            System.Action asyncConnectionErrorMessage = () =>
            {
                var result = context.FrameUi.ShowMessageBox(Resources.Message_Connection_Error_Return_Initailezed,
                    Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Error);
                // The box offers only an OK button, so any other result, such as None, skips the
                // cancel and leaves the wizard as it is.
                if (result == MessageBoxResult.OK)
                {
                    wizard.Cancel();
                }
            };
            // Under .NET Framework, BeginInvoke on a delegate queues the lambda on a thread-pool
            // thread. ShowMessageBox therefore runs off the calling thread, and the caller never
            // waits for the answer.
            asyncConnectionErrorMessage.BeginInvoke(null, null);
        }

        /// <summary>
        /// Shows a check and close message.
        /// </summary>
        /// <param name="context">VerificationFunctionContext</param>
        public static void CheckAndCloseVerificationTool(VerificationFunctionContext context)
        {
            System.Action asyncConnectionErrorMessage = () =>
            {
                var result = context.FrameUi.ShowMessageBox(Resources.Message_Connection_Error_Check_Close_Tool,
                    Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Error);
                if (result == MessageBoxResult.OK)
                {
                    context.UiFunctionComponent.Function.SendCloseRequest();
                }
            };
            // Same pattern as above: the method returns before the user answers. The close request
            // is sent later, from the thread running the lambda.
            asyncConnectionErrorMessage.BeginInvoke(null, null);
        }

        /// <summary>
        /// Shows a close message.
        /// </summary>
        /// <param name="context">VerificationFunctionContext</param>
        public static void CloseVerificationTool(VerificationFunctionContext context)
        {
            System.Action asyncConnectionErrorMessage = () =>
            {
                var result = context.FrameUi.ShowMessageBox(Resources.Message_Connection_Error_Close_Tool,
                    Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Error);
                if (result == MessageBoxResult.OK)
                {
                    context.UiFunctionComponent.Function.SendCloseRequest();
                }
            };
            asyncConnectionErrorMessage.BeginInvoke(null, null);
        }
    }
}
