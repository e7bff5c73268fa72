/*
 * Serves the DTM message interface by unwrapping each AdvancedFunctionDtmRequestMessage into its
 * inner request. The list is passed to HandlerManager through a delegate run asynchronously, and
 * each result is wrapped in an AdvancedFunctionDtmResponseMessage. BeginSendMessages comes first,
 * and its IAsyncResult goes to EndSendMessages, which waits for the handlers to finish. Requests
 * of other types are dropped, so the response list can be shorter than the request list.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.EJX910.Service.BL.Hart.MessageHandlers;
using Welbetor.IA.Dtm.EJX910.Service.Datatypes.Messages;
using AdvancedFunctionDtmRequestMessage = Welbetor.IA.Dtm.EJX910.Service.Datatypes.Messages.AdvancedFunctionDtmRequestMessage;
using AdvancedFunctionDtmResponseMessage = Welbetor.IA.Dtm.EJX910.Service.Datatypes.Messages.AdvancedFunctionDtmResponseMessage;

namespace Welbetor.IA.Dtm.EJX910.Service.BL.Hart
{
    public class ServiceDtmFunctionBase : IYDtmFunction
    {
        /// <summary>
        /// Handles the requests one at a time and keeps one response per request in the same order,
        /// whatever ProcessMessage returns.
        /// </summary>
        private Func<List<AdvanceFunctionRequestMessage>, List<AdvanceFunctionResponseMessage>> sendMessageFunc;

        private ServiceHandlerManager handlerManager;
        public ServiceHandlerManager HandlerManager
        {
            get
            {
                // Created on first access, so later calls through this instance share one manager.
                if(handlerManager == null)
                {
                    handlerManager = new ServiceHandlerManager();
                }
                return handlerManager;
            }
        }

        public ServiceDtmFunctionBase()
        {
            this.sendMessageFunc = (requests) => {
                List<AdvanceFunctionResponseMessage> responses
                                = new List<AdvanceFunctionResponseMessage>();
                foreach(var request in requests)
                {
                    responses.Add(this.HandlerManager.ProcessMessage(request));
                }
                return responses;
            };
        }
       
        #region IYDtmFunction message related Methods.
        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            List<AdvanceFunctionRequestMessage> messages = new List<AdvanceFunctionRequestMessage>();
            foreach(var message in requestMessages)
            {
                var advFuncMessage = message as AdvancedFunctionDtmRequestMessage;
                if (advFuncMessage != null)
                {
                    messages.Add(advFuncMessage.Message);
                }
            }
            // BeginInvoke runs the delegate on a thread-pool thread; callback fires on completion,
            // and asyncState is passed through unchanged.
            return sendMessageFunc.BeginInvoke(messages, callback, asyncState);
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
        }

        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            // EndInvoke waits for completion and rethrows any exception a handler raised.
            List<AdvanceFunctionResponseMessage> response =  sendMessageFunc.EndInvoke(asyncResult);
            FdtList<DtmResponseMessage> dtmResponse = new FdtList<DtmResponseMessage>();
            foreach(var msg in response)
            {
                dtmResponse.Add(new AdvancedFunctionDtmResponseMessage(msg));
            }
            return dtmResponse;
        }
        #endregion 

        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            return null;
        }

        /// <summary>
        /// Does no setup here, and subclasses can override it.
        /// </summary>
        public virtual void Initialize(IFunctionAdaptor functionComponent)
        {
            return;
        }
    }
}
