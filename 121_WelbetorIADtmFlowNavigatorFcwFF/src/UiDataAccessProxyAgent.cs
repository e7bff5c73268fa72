namespace Welbetor.IA.Dtm.FlowNavigator.Fcw.FF
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Welbetor.IA.Fcw;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;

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

        public void ProcessMessage(List<FcwRequestMessage> requests, Action<List<FcwResponseMessage>> callback = null)
        {
            // With a null or empty list nothing is processed and the callback is never called.
            if (requests == null || requests.Count == 0)
            {
                return;
            }

            // The chain runs on a thread-pool thread, as the frame's message path does: handlers
            // that wait for device data block that thread, not the UI thread, so a UI caller must
            // marshal in its callback.
            ThreadPool.QueueUserWorkItem(state =>
            {
                var responses = new List<FcwResponseMessage>();
                foreach (var request in requests)
                {
                    FcwResponseMessage response = null;
                    try
                    {
                        response = this.handlerManager.GetMessageHandler().ProcessDtmMessage(request);
                    }
                    catch (Exception)
                    {
                        // A failed request keeps its slot as a null entry.
                    }

                    responses.Add(response);
                }

                if (callback != null)
                {
                    callback(responses);
                }
            });
        }
    }
}
