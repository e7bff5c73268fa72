/*
 * Base for verification view models built on a device function component. The constructor rejects
 * a null component and copies its messaging, frame UI, invoke id, operation controller and
 * function into fields. ProcessMessage sends one request asynchronously and passes the first
 * response, or null, to an optional callback. Subclasses report progress through two events raised
 * by the protected handler methods, and must supply their own move-to-next event.
 */
using System;
using System.Linq;
using System.Windows;
using Fdt;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Frame.Ui;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification.ViewModel
{
    public abstract class VerificationViewModelBase : ViewModelBase
    {
        #region Protected Members

        /// <summary>
        /// Taken from the function component at construction; subclasses pass it as the invoke id
        /// of their requests.
        /// </summary>
        protected Guid invokeId;
        protected IFrameUi frameUi;
        protected IDtmOperationController dtmOperation;

        #endregion

        #region Private Members

        private IDtmUiMessaging dtmUiMessaging;
        private IUserInterfaceFunctionController function;
        #endregion

        #region Constructors

        protected VerificationViewModelBase(IUserInterfaceFunctionComponent functionComponent)
        {
            if (functionComponent == null)
            {
                throw new ArgumentNullException("functionComponent");
            }

            this.dtmUiMessaging = functionComponent.DtmUiMessaging;
            this.frameUi = functionComponent.FrameUi;
            this.invokeId = functionComponent.Function.InvokeId;
            this.dtmOperation = functionComponent.DtmOperation;
            this.function = functionComponent.Function;
        }

        #endregion

        #region Events 
        
        public abstract event MoveToNext OnMoveToNextState;
        public event VerificationActionExecute OnVerificationActionExecutionStarted;
        public event VerificationActionExecute OnVerificationActionExecutionCompleted;

        #endregion

        #region Protected Methods

        /// <summary>
        /// The callback runs in the AsyncCallback given to the messaging layer. An exception from
        /// EndSendMessages is logged and swallowed, and an empty reply list yields null through
        /// FirstOrDefault, so in both cases the callback still runs with null. Only the first of
        /// several responses is passed on.
        /// </summary>
        protected void ProcessMessage(DtmRequestMessage requestMessage, Action<DtmResponseMessage> callback = null)
        {
            var reqMsg = new FdtList<DtmRequestMessage> { requestMessage };
            AsyncCallback asyncCallback = delegate(IAsyncResult asyncResult)
            {
                FdtList<DtmResponseMessage> responseMsg = null;
                try
                {
                    responseMsg =
                        this.dtmUiMessaging.EndSendMessages(asyncResult);
                }
                catch (Exception ex)
                {
                    LoggerUtility.Log(ex.Message, ex.StackTrace);
                }

                DtmResponseMessage result = null;
                if (responseMsg != null)
                {
                    result = responseMsg.FirstOrDefault();
                }

                if (callback != null)
                {
                    callback(result);
                }
            };
            this.dtmUiMessaging.BeginSendMessages(reqMsg, null, asyncCallback, null);
        }

        /// <summary>
        /// Delegates the close request to the function taken from the component.
        /// </summary>
        protected void SendCloseRequest()
        {
            this.function.SendCloseRequest();
        }

        #endregion        
        #region Event Propagators

        /// <summary>
        /// Subscribers run synchronously on the caller's thread, and sender and arguments are
        /// passed through unchanged.
        /// </summary>
        protected virtual void HandleOnVerificationActionExecutionStarted(object sender,
                                                                          VerificationActionExecutionEventArgs e)
        {
            if (this.OnVerificationActionExecutionStarted != null)
            {
                this.OnVerificationActionExecutionStarted(sender, e);
            }
        }

        protected virtual void HandleOnVerificationActionExecutionCompleted(object sender,
                                                                            VerificationActionExecutionEventArgs e)
        {
            if (this.OnVerificationActionExecutionCompleted != null)
            {
                this.OnVerificationActionExecutionCompleted(sender, e);
            }
        }        

        #endregion
    }
}
