/*
 * Shows connection-error message boxes with the verification tool caption, an OK button and an
 * error icon. Each method starts its dialog in a delegate through BeginInvoke, so the caller
 * returns without waiting for the user. The overloads without a VerificationFunctionContext use
 * the shared FunctionContext.Instance.UIFrame. The overloads that take one route through
 * ShowMessage and use that context's UIFrame. What follows OK depends on the method: a wizard is
 * cancelled, a close request is sent to the frame, or nothing happens.
 */
using System;
using Welbetor.IA.VerificationTool.Resources;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    public static class ConnectionErrorMessageUtility
    {
        /// <summary>
        /// Shows the return-to-initial message and, once the user confirms with OK, cancels the
        /// given wizard; the wizard captured by the lambda is only touched after the dialog
        /// returns.
        /// </summary>
        public static void ReturnInitailezedUI(Wizard wizard)
        {                 
            Action returnInitailezedUIAction = new Action(() =>
            {
                if (FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.Resources.Message_Connection_Error_Return_Initailezed,
                                                     Resources.Resources.Caption_Verification_Tool,
                                                     System.Windows.MessageBoxButton.OK,
                                                     System.Windows.MessageBoxImage.Error)
                                                     == System.Windows.MessageBoxResult.OK)
                {
                    wizard.Cancel();
                }
            });

            // BeginInvoke runs the lambda on a thread-pool thread, so this method returns at once
            // and wizard.Cancel runs later, on that worker thread, after OK.
            returnInitailezedUIAction.BeginInvoke(null,null);
        }

        /// <summary>
        /// Same message as the Wizard overload, but the dialog result is ignored and nothing is
        /// cancelled or closed.
        /// </summary>
        public static void ReturnInitailezedUI()
        {
            Action returnInitailezedUIAction = new Action(() =>
            {
                FunctionContext.Instance.UIFrame.ShowMessageBox(Resources.Resources.Message_Connection_Error_Return_Initailezed,
                                                                   Resources.Resources.Caption_Verification_Tool,
                                                                   System.Windows.MessageBoxButton.OK,
                                                                   System.Windows.MessageBoxImage.Error);
            });
            returnInitailezedUIAction.BeginInvoke(null,null);
        }

        /// <summary>
        /// On OK the close request goes to the shared frame in FunctionContext.Instance, not to any
        /// particular wizard's frame.
        /// </summary>
        public static void CheckAndCloseVerificationTool()
        {
            Action closeToolAction = new Action(() =>
            {
                if (FunctionContext.Instance.UIFrame.ShowMessageBox(
                                                         Resources.Resources.Message_Connection_Error_Check_Close_Tool,
                                                         Resources.Resources.Caption_Verification_Tool,
                                                         System.Windows.MessageBoxButton.OK,
                                                         System.Windows.MessageBoxImage.Error)
                                                         == System.Windows.MessageBoxResult.OK)
                {
                    FunctionContext.Instance.UIFrame.SendCloseRequest();
                }
            });
            closeToolAction.BeginInvoke(null,null);
        }

        /// <summary>
        /// Differs from CheckAndCloseVerificationTool only in the message resource shown; the OK
        /// handling is the same.
        /// </summary>
        public static void CloseVerificationTool()
        {
            Action closeToolAction = new Action(() =>
            {
                if (FunctionContext.Instance.UIFrame.ShowMessageBox(
                                                         Resources.Resources.Message_Connection_Error_Close_Tool,
                                                         Resources.Resources.Caption_Verification_Tool,
                                                         System.Windows.MessageBoxButton.OK,
                                                         System.Windows.MessageBoxImage.Error)
                                                         == System.Windows.MessageBoxResult.OK)
                {
                    FunctionContext.Instance.UIFrame.SendCloseRequest();
                }
            });
            closeToolAction.BeginInvoke(null,null);
        }

        /// <summary>
        /// The message of ReturnInitailezedUI() shown through one wizard's frame; no action follows it.
        /// </summary>
        public static void ReturnInitailezedUI(VerificationFunctionContext context)
        {
            ShowMessage(context, Resources.Resources.Message_Connection_Error_Return_Initailezed, false);
        }

        /// <summary>
        /// CheckAndCloseVerificationTool() for one wizard: the close request goes to that wizard's frame.
        /// </summary>
        public static void CheckAndCloseVerificationTool(VerificationFunctionContext context)
        {
            ShowMessage(context, Resources.Resources.Message_Connection_Error_Check_Close_Tool, true);
        }

        /// <summary>
        /// CloseVerificationTool() for one wizard: the close request goes to that wizard's frame.
        /// </summary>
        public static void CloseVerificationTool(VerificationFunctionContext context)
        {
            ShowMessage(context, Resources.Resources.Message_Connection_Error_Close_Tool, true);
        }

        /// <summary>
        /// Common body of the context overloads: the dialog is always shown, and closeOnOK only
        /// decides whether an OK answer is followed by SendCloseRequest on context.UIFrame.
        /// </summary>
        private static void ShowMessage(VerificationFunctionContext context, string message, bool closeOnOK)
        {
            Action showAction = new Action(() =>
            {
                // The && is evaluated after ShowMessageBox returns, so with closeOnOK false the
                // box still appears and holds the worker thread until it is dismissed.
                if (context.UIFrame.ShowMessageBox(message,
                                                   Resources.Resources.Caption_Verification_Tool,
                                                   System.Windows.MessageBoxButton.OK,
                                                   System.Windows.MessageBoxImage.Error)
                                                   == System.Windows.MessageBoxResult.OK && closeOnOK)
                {
                    context.UIFrame.SendCloseRequest();
                }
            });
            // Started asynchronously like the other methods, so context must remain usable until
            // the user dismisses the dialog.
            showAction.BeginInvoke(null,null);
        }
    }
}
