using System;
using System.Windows;
using System.Windows.Threading;
using Fdt;
using Fdt.Dtm.Functions;
using Fdt.Frame.Ui;

namespace Welbetor.IA.Dtm.AdvFunc.Function.Adaptor
{
    /// <summary>
    /// Frame-side UI services for an advanced function. Message boxes are shown on the context's
    /// dispatcher thread whenever one is set.
    /// </summary>
    public class FrameUi: IFrameUi
    {
        private AdvancedFunctionContext functionContext;
        public FrameUi(AdvancedFunctionContext functionContext)
        {
            this.functionContext = functionContext;
        }
        #region Methods

        #region Open UI
        /// <summary>
        /// Begin Open DtmUi Asynchronously.
        /// </summary>
        /// <param name="function">UI function.</param>
        /// <param name="callback">The AsyncCallback delegate is invoked when the operation completes.</param>
        /// <param name="asyncState">An asyncState passed by the system when you invoke the BeginRoutedRequestUiFunction method.</param>
        /// <returns>An IAsyncResult that references the asynchronous operation.</returns>
        public IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, object asyncState)
        {
            return null;
        }

        /// <summary>
        /// End Open DtmUi Asynchronously.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that references the asynchronous operation.</param>
        public void EndOpenDtmUi(IAsyncResult asyncResult) { }
        #endregion

        #region Open Ui Modal
        /// <summary>
        /// Begin Open DtmUi Modal Asynchronously.
        /// </summary>
        /// <param name="function">UI function.</param>
        /// <param name="callback">The AsyncCallback delegate is invoked when the operation completes.</param>
        /// <param name="asyncState">An asyncState passed by the system when you invoke the BeginRoutedRequestUiFunction method.</param>
        /// <returns>An IAsyncResult that references the asynchronous operation.</returns>
        public IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, object asyncState)
        {
            return null;
        }

        /// <summary>
        /// End Open DtmUi Modal Asynchronously.
        /// </summary>
        /// <param name="asyncResult">
        /// An IAsyncResult that references the asynchronous operation.
        /// </param>
        /// <returns></returns>
        public FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult)
        {
            return new FunctionResult();
        }
        #endregion

        #region Close Ui
        /// <summary>
        /// Begin close the DtmUi, which is ready for being closing.
        /// </summary>
        /// <param name="invokeId">The unique identifier associated with a function.</param>
        /// <param name="callback">The delegate passed to a function.</param>
        /// <param name="asyncState">An asyncState passed by the system when you invoke the BeginCloseDtmUi method.</param>
        /// <returns>An IAsyncResult that references the asynchronous operation.</returns>
        public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState)
        {
            return null;
        }

        /// <summary>
        /// End close the DtmUi, which is ready for being closing.
        /// </summary>
        /// <param name="asyncResult">An IAsyncResult that references the asynchronous operation.</param>
        public void EndCloseDtmUi(IAsyncResult asyncResult) { }
        #endregion



        #endregion
        #region message
        /// <summary>
        /// Runs func on the context's dispatcher and blocks until it returns. A call already on the
        /// dispatcher's thread runs directly, so UI-thread callers do not deadlock. Exceptions from
        /// func reach the caller through Invoke.
        /// </summary>
        private object ExecuteByDispatcher(Func<object> func)
        {
            if (functionContext.Dispatcher != null)
            {
                return functionContext.Dispatcher.Invoke(() =>
                    {
                        return func();
                    });
            }
            else
            {
                // With no dispatcher, func runs on the calling thread, which must then be able to
                // show WPF windows.
                return func();
            }
        }

        /// <summary>
        /// Every overload routes through ExecuteByDispatcher, so the box belongs to the screen's
        /// thread and the caller waits until the user closes it. The result travels as a boxed
        /// object and is unboxed back to MessageBoxResult.
        /// </summary>
        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return (MessageBoxResult)ExecuteByDispatcher(() =>
            {
                return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon, defaultResult);
            });
        }

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return (MessageBoxResult)ExecuteByDispatcher(() =>
            {
                return System.Windows.MessageBox.Show(messageBoxText, caption, button, icon);
            });
        }

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)
        {
            return (MessageBoxResult)ExecuteByDispatcher(() =>
            {
                return System.Windows.MessageBox.Show(messageBoxText, caption, button);
            });
        }

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText, string caption)
        {
            return (MessageBoxResult)ExecuteByDispatcher(() =>
            {
                return System.Windows.MessageBox.Show(messageBoxText, caption);
            });
        }

        public System.Windows.MessageBoxResult ShowMessageBox(string messageBoxText)
        {
            return (MessageBoxResult)ExecuteByDispatcher(() =>
            {
                return System.Windows.MessageBox.Show(messageBoxText);
            });
        }
        #endregion
        #region progress
        /// <summary>
        /// Returns null instead of throwing when the progress UI cannot be constructed, so callers
        /// must check for null before updating or disposing it.
        /// </summary>
        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback)
        {
            IProgressUi progressUi;
            try
            {
                progressUi = new ProgressUi(message, cancelCallback);
            }
            catch
            {
                progressUi = null;
            }
            return progressUi;
        }

        #endregion
    }
}
