namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.ViewModel
{
    using System;
    using System.Linq;
    using System.Windows;
    using Fdt;
    using Fdt.Dtm;
    using Fdt.Dtm.CommonComponent.Contract.UserInterface;
    using Welbetor.IA.Rcct.Common.Utilities;

    /// <summary>
    /// Abstract Class for DownloadParameters
    /// </summary>
    public abstract class DownloadParametersViewModelBase : Rcct.Common.ViewModelBase
    {
        #region Private Field
        /// <summary>
        /// local IUserInterfaceFunctionComponent
        /// </summary>
        private IUserInterfaceFunctionComponent userInterfaceFunction;

        /// <summary>
        /// invokeID
        /// </summary>
        private Guid invokeID;

        /// <summary>
        /// dtmUiMessaging
        /// </summary>
        private IDtmUiMessaging dtmUiMessaging;
        #endregion

        #region Event
        /// <summary>
        /// Executing event
        /// </summary>
        public event ActionExecution OnActionExecutionStarted;

        /// <summary>
        /// Executed event
        /// </summary>
        public event ActionExecution OnActionExecutionCompleted;

        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the DownloadParametersViewModel class
        /// </summary>
        /// <param name="userInterfaceFunction">userInterfaceFunction</param>
        /// <param name="invokeId">Function invoke id</param>
        protected DownloadParametersViewModelBase(
            IUserInterfaceFunctionComponent userInterfaceFunction, Guid invokeId)
       {
            this.userInterfaceFunction = userInterfaceFunction;
            this.invokeID = invokeId;
            this.dtmUiMessaging = userInterfaceFunction.DtmUiMessaging;
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// This method will process the Request message
        /// </summary>
        /// <param name="requestMessage">Request Message</param>
        /// <param name="callback">Action to be done.</param>
        protected void ProcessMessage(DtmRequestMessage requestMessage, Action<DtmResponseMessage> callback = null)
        {
            // A null request is ignored and the callback is never called.
            if (requestMessage != null)
            {
                FdtList<DtmRequestMessage> requestMessages = new FdtList<DtmRequestMessage>();
                requestMessages.Add(requestMessage);
                dtmUiMessaging.BeginSendMessages(
                    requestMessages,
                    null,
                    (result) =>
                    {
                        // With no response or no callback, nothing is invoked.
                        FdtList<DtmResponseMessage> response = this.dtmUiMessaging.EndSendMessages(result);
                        if (response != null && callback != null)
                        {
                            // The callback arrives through AsyncState, not by capture, and runs on
                            // the UI thread with only the first response message, or null if the
                            // list is empty.
                            this.FunctionContext.UIThreadBeginInvoke(
                                System.Windows.Threading.DispatcherPriority.Normal,
                                new Action(() => ((Action<DtmResponseMessage>)result.AsyncState)(response.FirstOrDefault())));
                        }
                    },
                    callback);
            }
        }

        /// <summary>
        /// Handle ExecutionCompleted event
        /// </summary>
        /// <param name="sender">input</param>
        /// <param name="e">input</param>
        protected void Handle_OnActionExecutionCompleted(object sender, ActionExecutionEventArgs e)
        {
            // The null checks let these events be raised safely when nothing is subscribed.
            if (this.OnActionExecutionCompleted != null)
            {
                this.OnActionExecutionCompleted(sender, e);
            }
        }

        /// <summary>
        /// Handles ExecutionStarted event
        /// </summary>
        /// <param name="sender">input</param>
        /// <param name="e">input</param>
        protected void Handle_OnActionExecutionStarted(object sender, ActionExecutionEventArgs e)
        {
            if (this.OnActionExecutionStarted != null)
            {
                this.OnActionExecutionStarted(sender, e);
            }           
        }
        #endregion
    }
}
