using System;
using System.Linq;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using System.Windows.Threading;
using Welbetor.IA.Rcct.Common;
using Welbetor.IA.Rcct.Common.Utilities;

namespace Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters.ViewModel
{
    /// <summary>
    /// Ansctract base class handling the action started and completed events
    /// </summary>
    public abstract class BackupParametersViewModelBase : ViewModelBase
    {
        #region Field(s)

        /// <summary>
        /// messaging interface used to send requests to the dtm
        /// </summary>
        private IDtmUiMessaging dtmUiMessaging;

        /// <summary>
        /// id of the function invoked by the client
        /// </summary>
        private Guid invokeID;

        #endregion

        #region Ctor
        /// <summary>
        /// Rejects a null component and an empty invoke id, so every derived view model has working
        /// messaging and a real id.
        /// </summary>
        protected BackupParametersViewModelBase(IUserInterfaceFunctionComponent uiFunctionComponent, Guid invokeId)
        {
            if (uiFunctionComponent == null)
            {
                throw new ArgumentNullException("uiFunctionComponent");
            }

            if (invokeId == Guid.Empty)
            {
                throw new ArgumentException("invokeId");
            }

            this.dtmUiMessaging = uiFunctionComponent.DtmUiMessaging;
            this.invokeID = invokeId;
        }
        #endregion

        #region Events

        /// <summary>
        /// Event fired when the action is started
        /// </summary>
        public event ActionExecution OnActionExecutionStarted;

        /// <summary>
        /// Event fired when the action is completed
        /// </summary>
        public event ActionExecution OnActionExecutionCompleted;

        #endregion

        #region Method(s)

        /// <summary>
        /// Send the request to the dtm operation and process the response and send the response back to the caller
        /// </summary>
        /// <param name="requestMessage">DTM request message</param>
        /// <param name="callback">Callback object used by client to get the response info from the dtm</param>
        protected void ProcessMessage(DtmRequestMessage requestMessage, Action<DtmResponseMessage> callback = null)
        {
            ////send the request messages and process the responses
            if (requestMessage != null)
            {
                // The messaging API takes a list, so the single request is wrapped; only the first
                // response is given to the callback.
                FdtList<DtmRequestMessage> requestMessages = new FdtList<DtmRequestMessage>();
                requestMessages.Add(requestMessage);
                // The callback is passed as async state and read back from result.AsyncState on
                // the UI thread.
                this.dtmUiMessaging.BeginSendMessages(requestMessages, null, delegate(IAsyncResult result)
                     {
                         FdtList<DtmResponseMessage> response = this.dtmUiMessaging.EndSendMessages(result);

                         // If there is no response list, the callback is never called, and callers
                         // waiting on an event stay blocked.
                         if (response != null && callback != null)
                         {
                             // Responses arrive on a background thread and are handed to the UI
                             // thread at normal priority.
                             FunctionContext.UIThreadBeginInvoke(DispatcherPriority.Normal, new Action(() =>
                             {
                                 Action<DtmResponseMessage> responseCallback =
                                 (Action<DtmResponseMessage>)result.AsyncState;
                                 // FirstOrDefault gives null for an empty response list; callers
                                 // cast it and must handle null.
                                 responseCallback(response.FirstOrDefault());
                             }));
                         }
                     }, callback);
            }
        }

        /// <summary>
        /// Raises the start event only when a handler is attached.
        /// </summary>
        protected void HandleOnActionExecutionStarted(object sender, ActionExecutionEventArgs e)
        {
            if (this.OnActionExecutionStarted != null)
            {
                this.OnActionExecutionStarted(sender, e);
            }
        }

        /// <summary>
        /// Raises the completion event only when a handler is attached; several paths in the
        /// derived class may call it.
        /// </summary>
        protected void HandleOnActionExecutionCompleted(object sender, ActionExecutionEventArgs e)
        {
            if (this.OnActionExecutionCompleted != null)
            {
                this.OnActionExecutionCompleted(sender, e);
            }
        }
        #endregion
    }
}
