namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF
{
    using System;
    using System.Windows;
    using System.Windows.Threading;
    using Welbetor.IA.Dyf.Fcw.Datatypes;
    using Welbetor.IA.Dyf.Fcw.Interfaces;
    using Welbetor.IA.FlowNavigator.FF.Interfaces;

    /// <summary>
    /// This class provides messages that are displayed to the user through the appropriate window.
    /// </summary>
    /// <seealso cref="Welbetor.IA.Dyf.Fcw.Interfaces.IFcwUiFunction" />
    public class FcwUiFunction : IFcwUiFunction
    {
        /// <summary>
        /// The advance function adaptor
        /// </summary>
        private IAdvanceFunctionAdaptor advanceFunctionAdaptor;

        /// <summary>
        /// Initializes a new instance of the <see cref="FcwUiFunction" /> class.
        /// </summary>
        /// <param name="advanceFunctionAdaptor">The advance function adaptor.</param>
        /// <exception cref="System.ArgumentNullException">advanceFunctionAdaptor</exception>
        public FcwUiFunction(IAdvanceFunctionAdaptor advanceFunctionAdaptor)
        {
            if (null == advanceFunctionAdaptor)
            {
                throw new ArgumentNullException("advanceFunctionAdaptor");
            }

            this.advanceFunctionAdaptor = advanceFunctionAdaptor;
        }

        /// <summary>
        /// Gets the dispatcher.
        /// </summary>
        /// <value>
        /// The dispatcher.
        /// </value>
        public Dispatcher Dispatcher { get; internal set; }

        #region IFcwUiFunction Members

        /// <summary>
        /// Shows the message box on UI
        /// </summary>
        /// <param name="message">The Message</param>
        /// <param name="caption">The Caption</param>
        /// <param name="messageBoxType">The message box type</param>
        /// <param name="defaultResult">The default result</param>
        /// <returns>
        /// The Message Box Result
        /// </returns>
        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxType messageBoxType, MessageBoxResult defaultResult = MessageBoxResult.OK)
        {
            // Stays None for any MessageBoxType not covered by the switch below.
            MessageBoxResult result = MessageBoxResult.None;

            // Dispatcher must be set through the internal setter before this is called, otherwise
            // this line throws. Invoke is synchronous: it marshals to the dispatcher's thread,
            // such as from a handler's thread pool thread, and blocks until the user closes the
            // box. That is why result can be read after it.
            Dispatcher.Invoke(
            () =>
                    {
                        switch (messageBoxType)
                        {
                            // The Error types OKError, OKCancelError, YesNoError and YesNoCancelError use the
                            // Error icon. Warning, Information and Question come only from the
                            // suffixed variants.
                            case MessageBoxType.OKError:
                                // defaultResult is ignored for OK and OKCancel boxes and is passed
                                // only to the Yes/No variants.
                                result = MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
                                break;
                            case MessageBoxType.OKWarning:
                                result = MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                                break;
                            case MessageBoxType.OKInformation:
                                result = MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
                                break;
                            case MessageBoxType.OKCancelError:
                                result = MessageBox.Show(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Error);
                                break;
                            case MessageBoxType.OKCancelWarning:
                                result = MessageBox.Show(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                                break;
                            case MessageBoxType.OKCancelInformation:
                                result = MessageBox.Show(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Information);
                                break;
                            case MessageBoxType.YesNoError:
                                // The parameter default OK is not one of the Yes/No buttons.
                                // Callers wanting a specific default should pass Yes, No or
                                // Cancel.
                                result = MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Error, defaultResult);
                                break;
                            case MessageBoxType.YesNoQuestion:
                                result = MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question, defaultResult);
                                break;
                            case MessageBoxType.YesNoWarning:
                                result = MessageBox.Show(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Warning, defaultResult);
                                break;
                            case MessageBoxType.YesNoCancelError:
                                result = MessageBox.Show(message, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Error, defaultResult);
                                break;
                            case MessageBoxType.YesNoCancelQuestion:
                                result = MessageBox.Show(message, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, defaultResult);
                                break;
                            case MessageBoxType.YesNoCancelWarning:
                                result = MessageBox.Show(message, caption, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning, defaultResult);
                                break;
                        }
                    });

            return result;
        }

        /// <summary>
        /// Sends the close request.
        /// </summary>
        public void SendCloseRequest()
        {
            try
            {
                // Any failure from Close is swallowed, so the caller cannot tell whether the
                // wizard actually closed.
                this.advanceFunctionAdaptor.Close();
            }
            catch (Exception)
            {
                #region If an unhandled exception is thrown, ignore it
                #endregion
            }
        }
        #endregion
    }
}
