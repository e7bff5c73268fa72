/*
 * Reports a lost connection in an error box and, once the user presses OK, either cancels the
 * wizard or asks the hosting function to close the tool. The three methods differ only in the
 * message text and that follow-up step.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2.Model
{
    using System;
    using System.Windows;
    using Welbetor.IA.Rcct4.Dtm.Ui.Verification3.Properties;
    using Welbetor.IA.WPF.Toolkit.Navigation;

    public static class ConnectionErrorMessageUtility
    {
        #region Connection lost Handler

        /// <summary>
        /// Return Initialized View
        /// </summary>
        public static void ReturnInitailezedUI(VerificationFunctionContext context, Wizard wizard)
        {
            Action errHandle = () =>
            {
                var result = context.FrameUi.ShowMessageBox(Resources.Message_Connection_Error_Return_Initailezed, Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Error);

                // Any result other than OK leaves the wizard and the tool as they are.
                if (result == MessageBoxResult.OK)
                {
                    // This is the only method that cancels the wizard instead of sending a close
                    // request.
                    wizard.Cancel();
                }
            };
            // BeginInvoke runs the action asynchronously, so the caller returns at once without
            // waiting for the user's answer.
            errHandle.BeginInvoke(null, null);
        }

        /// <summary>
        /// Check and close verification tool
        /// </summary>
        public static void CheckAndCloseVerificationTool(VerificationFunctionContext context)
        {
            Action errHandle = () =>
            {
                var result = context.FrameUi.ShowMessageBox(Resources.Message_Connection_Error_Check_Close_Tool, Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Error);

                if (result == MessageBoxResult.OK)
                {
                    // The close request is sent only after OK; CloseVerificationTool ends the same
                    // way with different message text.
                    context.UiFunctionComponent.Function.SendCloseRequest();
                }
            };
            errHandle.BeginInvoke(null, null);
        }

        /// <summary>
        /// Close Tool
        /// </summary>
        public static void CloseVerificationTool(VerificationFunctionContext context)
        {
            Action errHandle = () =>
            {
                var result = context.FrameUi.ShowMessageBox(Resources.Message_Connection_Error_Close_Tool, Resources.Caption_Verification_Tool, MessageBoxButton.OK, MessageBoxImage.Error);

                if (result == MessageBoxResult.OK)
                {
                    context.UiFunctionComponent.Function.SendCloseRequest();
                }
            };
            errHandle.BeginInvoke(null, null);
        }

        #endregion
    }
}
