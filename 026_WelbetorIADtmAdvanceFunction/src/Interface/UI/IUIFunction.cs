using System.Windows;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface.UI
{
    /// <summary>
    /// Frame services the DTM user interface calls. The ShowMessageBox overloads follow WPF
    /// MessageBox parameters. Shorter overloads leave out caption, button, icon and default result,
    /// in that order, so the frame's own defaults apply for each one left out. The returned
    /// MessageBoxResult is the button the user actually clicked; defaultResult only says which
    /// result Enter produces. ShowProgress returns the handle for later updates, and cancelCallback
    /// runs when the user presses cancel.
    /// </summary>
    public interface IUIFunction
    {

        /// <summary>
        /// Sends a request to FDT server to close the DTM's user interface.
        /// </summary>
        void SendCloseRequest ();

        /// <summary>
        /// Method for showing progress indicator in the Frame application
        /// </summary>
        /// <param name="message">Progress message</param>
        /// <param name="cancelCallback">Cancel callback when user clicks the cancel button.</param>
        /// <returns><see cref="IProgressUI"/> instance for setting progress information</returns>
        IProgressUI ShowProgress (string message, CancelEventHandler cancelCallback);

        #region MessageBox
        /// <summary>
        /// Display a message dialog with appropriate title, buttons, icons and messages specified by <paramref name="messageBoxText"/>,
        /// <paramref name="caption"/>, <paramref name="button"/>, <paramref name="icon"/> and <paramref name="defaultResult"/>.
        /// </summary>
        /// <param name="messageBoxText">A string that specifies the text to display.</param>
        /// <returns>Returns <see cref="MessageBoxResult"/> value that specifies which message box button is clicked by the user. 
        /// The value returned depends on which button is clicked, regardless of the specified parameter <paramref name="defaultResult"/>.</returns>
        MessageBoxResult ShowMessageBox (string messageBoxText);

        /// <summary>
        /// Display a message dialog with appropriate title, buttons, icons and messages specified by <paramref name="messageBoxText"/>,
        /// <paramref name="caption"/>, <paramref name="button"/>, <paramref name="icon"/> and <paramref name="defaultResult"/>.
        /// </summary>
        /// <param name="messageBoxText">A string that specifies the text to display.</param>
        /// <param name="caption">A string that specifies the title bar caption to display.</param>
        /// <returns>Returns <see cref="MessageBoxResult"/> value that specifies which message box button is clicked by the user. 
        /// The value returned depends on which button is clicked, regardless of the specified parameter <paramref name="defaultResult"/>.</returns>
        MessageBoxResult ShowMessageBox (string messageBoxText, string caption);

        /// <summary>
        /// Display a message dialog with appropriate title, buttons, icons and messages specified by <paramref name="messageBoxText"/>,
        /// <paramref name="caption"/>, <paramref name="button"/>, <paramref name="icon"/> and <paramref name="defaultResult"/>.
        /// </summary>
        /// <param name="messageBoxText">A string that specifies the text to display.</param>
        /// <param name="caption">A string that specifies the title bar caption to display.</param>
        /// <param name="button">A value that specifies which button or buttons to display.</param>
        /// <returns>Returns <see cref="MessageBoxResult"/> value that specifies which message box button is clicked by the user. 
        /// The value returned depends on which button is clicked, regardless of the specified parameter <paramref name="defaultResult"/>.</returns>
        MessageBoxResult ShowMessageBox (string messageBoxText, string caption, MessageBoxButton button);

        /// <summary>
        /// Display a message dialog with appropriate title, buttons, icons and messages specified by <paramref name="messageBoxText"/>,
        /// <paramref name="caption"/>, <paramref name="button"/>, <paramref name="icon"/> and <paramref name="defaultResult"/>.
        /// </summary>
        /// <param name="messageBoxText">A string that specifies the text to display.</param>
        /// <param name="caption">A string that specifies the title bar caption to display.</param>
        /// <param name="button">A value that specifies which button or buttons to display.</param>
        /// <param name="icon">A value that specifies the icon to display.</param>
        /// <returns>Returns <see cref="MessageBoxResult"/> value that specifies which message box button is clicked by the user. 
        /// The value returned depends on which button is clicked, regardless of the specified parameter <paramref name="defaultResult"/>.</returns>
        MessageBoxResult ShowMessageBox (string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);

        /// <summary>
        /// Display a message dialog with appropriate title, buttons, icons and messages specified by <paramref name="messageBoxText"/>,
        /// <paramref name="caption"/>, <paramref name="button"/>, <paramref name="icon"/> and <paramref name="defaultResult"/>.
        /// </summary>
        /// <param name="messageBoxText">A string that specifies the text to display.</param>
        /// <param name="caption">A string that specifies the title bar caption to display.</param>
        /// <param name="button">A value that specifies which button or buttons to display.</param>
        /// <param name="icon">A value that specifies the icon to display.</param>
        /// <param name="defaultResult">A value that specifies the default result of the message box. This is the result that is returned if the user presses the Enter key.</param>
        /// <returns>Returns <see cref="MessageBoxResult"/> value that specifies which message box button is clicked by the user. 
        /// The value returned depends on which button is clicked, regardless of the specified parameter <paramref name="defaultResult"/>.</returns>
        MessageBoxResult ShowMessageBox (string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);
        #endregion //MessageBox
    }
}
