using System.Windows;

namespace Welbetor.IA.Ofc.Interfaces
{
    /// <summary>
    /// Interface declaration of internal methods exposed by OFC Application
    /// </summary>
    public interface IOfcUiFunction
    {
        /// <summary>
        /// Displays a message box that has a message and title bar caption; and returns a result.
        /// </summary>
        /// <param name="messageBoxText">The message to display</param>
        /// <param name="caption">The caption of the dialog box.</param>
        /// <param name="button">One of the MessageBoxButton values that specifies which button or buttons to display</param>
        /// <param name="icon">the icon to display</param>
        /// <param name="defaultResult">message box default result</param>
        /// <returns>
        /// One of the MessageBoxResult values that specifies which message box
        ///  button is clicked by the user.
        /// </returns>
        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.OK);

        /// <summary>
        /// sending close request message to close OFC
        /// </summary>
        void SendCloseRequest();
    }
}
