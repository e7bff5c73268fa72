namespace Welbetor.IA.Dtm.Dyf.FlowNavigator.Fcw.FF
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Welbetor.IA.Dyf.Fcw;
    using Welbetor.IA.Dyf.Fcw.Datatypes.Messages;
    using Welbetor.IA.Dyf.Fcw.Interfaces;

    #endregion

    /// <summary>
    /// Passes the wizard's requests to the FCW handler chain of this FF DTM, in process: each
    /// request goes to the head of the chain, and the answers come back in request order.
    /// </summary>
    public class UiDataAccessProxyAgent : IUiDataAccessProxyAgent
    {
        private FcwHandlerManager handlerManager;

        public UiDataAccessProxyAgent(FcwHandlerManager handlerManager)
        {
            if (handlerManager == null)
            {
                throw new ArgumentNullException("handlerManager");
            }

            this.handlerManager = handlerManager;
        }

        /// <summary>
        /// The wizard of this DTM talks to a FOUNDATION fieldbus device.
        /// </summary>
        public string BusID
        {
            get { return "FF"; }
        }

        /// <summary>
        /// The chain runs on a thread-pool thread, so handlers that wait for device data block
        /// that thread, not the UI thread; the callback is called on that thread when all requests
        /// are done.
        /// </summary>
        public IAsyncResult BeginProcessMessage(IEnumerable<FcwRequestMessage> requests, AsyncCallback callback, object asyncState)
        {
            Task<IEnumerable<FcwResponseMessage>> task = Task.Factory.StartNew(state => this.ProcessMessages(requests), asyncState);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }

            return task;
        }

        /// <summary>
        /// Waits for the requests begun by BeginProcessMessage; an exception a handler threw is
        /// thrown here.
        /// </summary>
        public IEnumerable<FcwResponseMessage> EndProcessMessage(IAsyncResult asyncResult)
        {
            return ((Task<IEnumerable<FcwResponseMessage>>)asyncResult).GetAwaiter().GetResult();
        }

        private IEnumerable<FcwResponseMessage> ProcessMessages(IEnumerable<FcwRequestMessage> requests)
        {
            var responses = new List<FcwResponseMessage>();
            if (requests == null)
            {
                return responses;
            }

            foreach (var request in requests)
            {
                responses.Add(this.handlerManager.GetMessageHandler().ProcessDtmMessage(request));
            }

            return responses;
        }
    }
}
