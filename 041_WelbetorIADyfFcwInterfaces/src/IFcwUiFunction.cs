namespace Welbetor.IA.Dyf.Fcw.Interfaces
{
    using System.Windows;
    using System.Windows.Threading;
    using Welbetor.IA.Dyf.Fcw.Datatypes;

    /// <summary>
    /// The FCW UI function interface.
    /// </summary>
    public interface IFcwUiFunction
    {
        /// <summary>
        /// Gets dispatcher
        /// </summary>
        Dispatcher Dispatcher { get; }

        /// <summary>
        /// The show message box.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        /// <param name="caption">
        /// The caption.
        /// </param>
        /// <param name="messageBoxType">
        /// The message box type.
        /// </param>
        /// <param name="defaultResult">The default result of message box</param>
        /// <returns>
        /// The message box result.
        /// </returns>
        MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxType messageBoxType, MessageBoxResult defaultResult = MessageBoxResult.OK);

        /// <summary>
        /// The send close request.
        /// </summary>
        void SendCloseRequest();
    }
}
