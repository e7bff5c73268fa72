using System;
using Fdt.Dtm.Functions;
using Fdt.Frame.Ui;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace Welbetor.IA.Dtm.Rcct4.AdvFunc.FF.AdvanceFunctionAdaptor
{
    /// <summary>
    /// IFrameUi whose members all throw NotImplementedException. No dialog, progress UI or DTM UI
    /// can be opened through it.
    /// </summary>
    public class FFFrameUiAdaptor : IFrameUi
    {
        /// <summary>
        /// Begins the close DTM UI.
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        public IAsyncResult BeginCloseDtmUi(Fdt.InvokeId invokeId, AsyncCallback callback, object asyncState)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Begins the open DTM UI.
        /// </summary>
        /// <param name="function">The function.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        public IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, object asyncState)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Begins the open DTM UI modal.
        /// </summary>
        /// <param name="function">The function.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the async.</param>
        public IAsyncResult BeginOpenDtmUiModal(Fdt.Dtm.Functions.UiFunction function, AsyncCallback callback, object asyncState)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Ends the close DTM UI.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void EndCloseDtmUi(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Ends the open DTM UI.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public void EndOpenDtmUi(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Ends the open DTM UI modal.
        /// </summary>
        /// <param name="asyncResult">The async result.</param>
        public Fdt.Dtm.Functions.FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="defaultResult">The default result.</param>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        /// <param name="icon">The icon.</param>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="button">The button.</param>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        /// <param name="caption">The caption.</param>
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Shows the message box.
        /// </summary>
        /// <param name="messageBoxText">The message box text.</param>
        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Shows the progress.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="cancelCallback">The cancel callback.</param>
        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            throw new NotImplementedException();
        }
    }
}
