using System;
using System.Windows;

namespace Welbetor.IA.Dtm.AdvanceFunction.UI.Interface
{
    /// <summary>
    /// Takes no arguments and returns a bool, unlike System.ComponentModel.CancelEventHandler,
    /// which shares its name; mixing the two namespaces needs a qualified name.
    /// </summary>
    public delegate bool CancelEventHandler();

    /// <summary>
    ///     The interface that provides the communication between module on the server and the client UI. <see cref="IUIDataAccessAgent"/>
    /// </summary>
    public interface IUIFunction
    {
        /// <summary>
        /// Ask the server to close the client UI.
        /// </summary>
        void SendCloseRequest();

        /// <summary>
        /// Shows the progress window on the client if needed and returns the <see cref="IProgressUi">Progress User Interface</see> to update the progress.
        /// </summary>
        /// <param name="message">The initial message to convey to the user.</param>
        /// <param name="cancelCallback">Delegate called when the user cancels the operation.</param>
        /// <returns>Progress User Interface</returns>
        IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback);

        /// <summary>
        /// Opens the messageBox on the client.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="System.String">System.String</see> that specifies the text to display.</param>
        /// <returns> A <see cref="System.Windows.MessageBoxResult">System.System.Windows.MessageBoxResult</see> value that specifies which message box button is clicked by the user. The default is None.</returns>
        MessageBoxResult ShowMessageBox(string messageBoxText);

        /// <summary>
        /// Opens the messageBox on the client.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="System.String">System.String</see> that specifies the text to display.</param>
        /// <param name="caption">A <see cref="System.String">System.String</see>  that specifies the title bar caption to display.</param>
        /// <returns> A <see cref="System.Windows.MessageBoxResult">System.System.Windows.MessageBoxResult</see> value that specifies which message box button is clicked by the user. The default is None.</returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption);

        /// <summary>
        /// Opens the messageBox on the client.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="System.String">System.String</see> that specifies the text to display.</param>
        /// <param name="caption">A <see cref="System.String">System.String</see>  that specifies the title bar caption to display.</param>
        /// <param name="button">A <see cref="System.Windows.MessageBoxButton">System.Windows.MessageBoxButton</see> value that specifies which button or buttons to display.</param>
        /// <returns> A <see cref="System.Windows.MessageBoxResult">System.System.Windows.MessageBoxResult</see> value that specifies which message box button is clicked by the user. The default is None.</returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button);

        /// <summary>
        /// Opens the messageBox on the client.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="System.String">System.String</see> that specifies the text to display.</param>
        /// <param name="caption">A <see cref="System.String">System.String</see>  that specifies the title bar caption to display.</param>
        /// <param name="button">A <see cref="System.Windows.MessageBoxButton">System.Windows.MessageBoxButton</see> value that specifies which button or buttons to display.</param>
        /// <param name="icon">A <see cref="System.Windows.MessageBoxImage">System.Windows.MessageBoxImage</see> value that specifies the icon to display.</param>
        /// <returns> A <see cref="System.Windows.MessageBoxResult">System.System.Windows.MessageBoxResult</see> value that specifies which message box button is clicked by the user. The default is None.</returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);

        /// <summary>
        /// Opens the messageBox on the client.
        /// </summary>
        /// <param name="messageBoxText">A <see cref="System.String">System.String</see> that specifies the text to display.</param>
        /// <param name="caption">A <see cref="System.String">System.String</see>  that specifies the title bar caption to display.</param>
        /// <param name="button">A <see cref="System.Windows.MessageBoxButton">System.Windows.MessageBoxButton</see> value that specifies which button or buttons to display.</param>
        /// <param name="icon">A <see cref="System.Windows.MessageBoxImage">System.Windows.MessageBoxImage</see> value that specifies the icon to display.</param>
        /// <param name="defaultResult">A <see cref="System.Windows.MessageBoxResult">System.Windows.MessageBoxResult</see> value that specifies the default result.</param>
        /// <returns> A <see cref="System.Windows.MessageBoxResult">System.System.Windows.MessageBoxResult</see> value that specifies which message box button is clicked by the user. The default is None.</returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);
    }
}
