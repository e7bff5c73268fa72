/*
 * Base for the event management view models. It holds the host's messaging service, frame UI and
 * invoke ID, and sends one DTM request at a time through the messaging service. The async
 * completion ends the send and passes the first response message to the caller's callback through
 * FunctionContext's UI-thread invoke, so derived view models can update bound properties from it.
 */
using Fdt;
using Fdt.Datatypes;
using Fdt.Dtm;
using Fdt.Dtm.CommonComponent.Contract.Configuration;
using Fdt.Dtm.CommonComponent.Contract.UserInterface;
using Fdt.Dtm.Ui;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Welbetor.IA.Rcct.Common.Utilities;
using Welbetor.IA.Rcct.Common;
using Fdt.Frame.Ui;

namespace Welbetor.IA.Rcct4.Dtm.Ui.EventManagement.ViewModel
{
    /// <summary>
    /// Event Management View Model Base.
    /// </summary>
    public abstract class EventManagementViewModelBase : ViewModelBase
    {
        /// <summary>
        /// The dtm ui messaging.
        /// </summary>
        private IDtmUiMessaging dtmUiMessaging;

        /// <summary>
        /// The invoke id.
        /// </summary>
        private Guid invokeID;

        /// <summary>
        /// Frame UI.
        /// </summary>
        protected IFrameUi frameUi;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EventManagementViewModelBase()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="uiFunctionComponent"></param>
        /// <param name="invokeId"></param>
        public EventManagementViewModelBase(IUserInterfaceFunctionComponent uiFunctionComponent, Guid invokeId)
        {
            // The parameterless constructor leaves these fields unset, so ProcessMessage depends
            // on this constructor having run.
            dtmUiMessaging = uiFunctionComponent.DtmUiMessaging;
            frameUi = uiFunctionComponent.FrameUi;
            invokeID = invokeId;
        }

        /// <summary>
        /// Process a message.
        /// </summary>
        /// <param name="requestMessage"></param>
        /// <param name="callback"></param>
        protected void ProcessMessage(DtmRequestMessage requestMessage, Action<DtmResponseMessage> callback = null)
        {
            if (requestMessage != null)
            {
                FdtList<DtmRequestMessage> fdtRequestMessages = new FdtList<DtmRequestMessage>();
                fdtRequestMessages.Add(requestMessage);

                // The callback is passed as the async state instead of being captured, and is read
                // back from result.AsyncState on completion.
                dtmUiMessaging.BeginSendMessages(fdtRequestMessages, null, delegate(IAsyncResult result)
                {
                    var response = dtmUiMessaging.EndSendMessages(result);
                    // A null response or a missing callback makes the request fire-and-forget;
                    // only the first response message is ever delivered.
                    if ((null != response) && (null != callback))
                    {
                        // The callback is queued at Normal priority through FunctionContext, not
                        // run directly inside the messaging completion.
                        FunctionContext.UIThreadBeginInvoke( DispatcherPriority.Normal, new Action(() => ((Action<DtmResponseMessage>)result.AsyncState).Invoke(response.FirstOrDefault())));
                    }
                }, callback);
            }
        }
    }
}
