using System.Windows;

namespace Welbetor.IA.Fcw.Interfaces
{
    /// <summary>
    /// Interface declaration of internal methods exposed by FCW Application
    /// </summary>
    public interface IFcwUiFunction
    {
        /// <summary>
        ///  Displays a message box that has a message and title bar caption; and
        ///  returns a result
        /// </summary>
        /// <param name="message">The message to display</param>
        /// <param name="caption">The caption of the dialog box.</param>
        /// <param name="button">One of the MessageBoxButton values that specifies which button or buttons to display</param>
        /// <param name="image">the icon to display</param>
        /// <param name="defaultResult">message box default result</param>
        /// <returns>
        /// One of the MessageBoxResult values that specifies which message box
        ///  button is clicked by the user.
        /// </returns>
        MessageBoxResult ShowFrameMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult = MessageBoxResult.OK);

        /// <summary>
        /// Displays a message box that has a message and title bar caption; and returns a result.
        /// </summary>
        /// <param name="message">The message to display</param>
        /// <param name="caption">The caption of the dialog box.</param>
        /// <param name="button">One of the MessageBoxButton values that specifies which button or buttons to display</param>
        /// <param name="image">the icon to display</param>
        /// <param name="defaultResult">message box default result</param>
        /// <returns>
        /// One of the MessageBoxResult values that specifies which message box
        ///  button is clicked by the user.
        /// </returns>
        MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image, MessageBoxResult defaultResult = MessageBoxResult.OK);

        /// <summary>
        /// sending close request message to close FCW
        /// </summary>
        void SendCloseRequest();
    }
}
