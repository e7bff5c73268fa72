// Stand-in for the FDT 2 standard library type Fdt.Frame.Ui.IFrameUi: the frame's user-interface services (message boxes, opening DTM user interfaces).
using System;
using System.Windows;
using Fdt.Dtm.Functions;

namespace Fdt.Frame.Ui
{
    public interface IFrameUi
    {
        MessageBoxResult ShowMessageBox(string messageBoxText);

        MessageBoxResult ShowMessageBox(string messageBoxText, string caption);

        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button);

        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);

        MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult);

        IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, object asyncState);

        void EndOpenDtmUi(IAsyncResult asyncResult);

        /// <summary>Opens a DTM user interface modally; EndOpenDtmUiModal waits until it closes and returns the result it set.</summary>
        IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, object asyncState);

        FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult);

        /// <summary>Closes the open DTM user interface of the given invocation.</summary>
        IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState);

        void EndCloseDtmUi(IAsyncResult asyncResult);

        /// <summary>Shows a progress display with the given message; cancelCallback (may be null) is called when the user cancels. Disposing the result closes it.</summary>
        IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback);
    }
}
