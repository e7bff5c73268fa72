namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF
{
    #region Using Directives

    using System;
    using System.Windows;
    using Welbetor.IA.Ofc.Datatypes.Messages;
    using Welbetor.IA.Ofc.Interfaces;

    #endregion Using Directives
    /// <summary>
    /// Implementation for OFC UI function exposed to host
    /// </summary>
    public class OfcUiFunction : IOfcUiFunction
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OfcUiFunction"/> class.
        /// </summary>
        /// <param name="closeMe">The delegate function to notify the host that it needs to call <see cref="SendCloseRequest"/>. It shall not be null.</param>
        /// <exception cref="ArgumentNullException">The specified argument was null.</exception>
        public OfcUiFunction(Action closeMe)
        {
            // Rejected here so that SendCloseRequest can invoke the delegate without a null check.
            if (closeMe == null)
            {
                throw new ArgumentNullException("closeMe");
            }

            this.closeMeHandler = closeMe;
        }

        #endregion Constructor

        #region Private Fields

        /// <summary>
        /// The close me handler.
        /// </summary>
        private Action closeMeHandler;

        #endregion Private Fields

        #region IUiDtmFunction Implementation

        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="defaultResult">The default result. Normally this value shall not be used.</param>
        /// <returns>
        /// The message box result.
        /// </returns>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.OK)
        {
            // defaultResult is not passed on, so the dialog uses MessageBox's own default.
            return MessageBox.Show(messageBoxText, caption, button, icon);
        }

        /// <summary>
        /// Notifies the close request to the host.
        /// </summary>
        public void SendCloseRequest()
        {
            try
            {
                // Exceptions thrown by the host's delegate do not reach the caller.
                this.closeMeHandler.Invoke();
            }
            catch (Exception ex)
            { }
        }

        #endregion IUiDtmFunction

    }
}
