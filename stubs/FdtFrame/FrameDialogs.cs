// Stand-in for the FDT frame: its user-interface services to a DTM (Fdt.Frame.Ui.IFrameUi) as far as a console frame
// gives them. It shows the progress displays a DTM opens by keeping each one's message and last percentage (Progress);
// it shows message boxes only where the job gives the user's answer (Answer), and opens no DTM user interface of its
// own (the jobs open them through Frame.Open).
using System;
using System.Collections.Generic;
using System.Windows;
using Fdt;
using Fdt.Dtm.Functions;
using Fdt.Frame.Ui;

namespace FdtFrame
{
    public class FrameDialogs : IFrameUi
    {
        /// <summary>The progress displays shown, in order: the message and the last percentage set.</summary>
        public readonly List<string> Progress = new List<string>();

        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            lock (Progress)
            {
                Progress.Add(message);
                return new ProgressDisplay(this, Progress.Count - 1);
            }
        }

        private class ProgressDisplay : IProgressUi
        {
            private readonly FrameDialogs dialogs;
            private readonly int index;

            public ProgressDisplay(FrameDialogs dialogs, int index)
            {
                this.dialogs = dialogs;
                this.index = index;
            }

            public void UpdateProgress(ProgressInfo progressInfo)
            {
                lock (dialogs.Progress)
                {
                    dialogs.Progress[index] = dialogs.Progress[index].Split(':')[0] + ": " + progressInfo.PercentComplete + "%";
                }
            }

            public void Dispose() { }
        }

        /// <summary>The frame user's answer to every message box; where it is not given, the frame shows none.</summary>
        public MessageBoxResult? Answer;

        /// <summary>The message boxes shown (where Answer is given), in order.</summary>
        public readonly List<string> Messages = new List<string>();

        public MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            lock (Messages)
            {
                Messages.Add(messageBoxText);
            }
            return Answer ?? throw NoDialog();
        }

        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption) => ShowMessageBox(messageBoxText);
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button) => ShowMessageBox(messageBoxText);
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon) => ShowMessageBox(messageBoxText);
        public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult) => ShowMessageBox(messageBoxText);
        public IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, object asyncState) => throw NoDialog();
        public void EndOpenDtmUi(IAsyncResult asyncResult) => throw NoDialog();
        public IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, object asyncState) => throw NoDialog();
        public FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult) => throw NoDialog();
        public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState) => throw NoDialog();
        public void EndCloseDtmUi(IAsyncResult asyncResult) => throw NoDialog();

        private static NotSupportedException NoDialog()
        {
            return new NotSupportedException("the frame stand-in shows no dialog");
        }
    }
}
