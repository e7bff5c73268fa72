using System;
using System.Collections.Generic;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.ExpandFcw.Functions.Datatypes.Messages;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using Welbetor.IA.Dtm.Fcw.Functions.DtmMessageHandlers;
using Welbetor.IA.ExpandFCW;
using Welbetor.IA.Fcw.Common.Utility;

namespace Welbetor.IA.Dtm.ExpandFcw.Functions.FcwDtmFunction
{
    /// <summary>
    /// DTM function of the expanded flow configuration wizard (user interface 20007): runs each
    /// ExpandFcwDtmRequestMessage of a batch through the chain of ExpandFcwHandlerManager and
    /// answers with one ExpandFcwDtmResponseMessage per request, in the same order.
    /// </summary>
    public class FcwDtmFunction : IYDtmFunction
    {
        private IFunctionAdaptor functionAdaptor;
        private ExpandFcwHandlerManager fcwHandlerManager;
        private readonly Func<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>> funcResult;

        public FcwDtmFunction()
        {
            this.funcResult = this.ProcessDtmMessage;
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyUtil.OnAssemblyResolve;
        }

        /// <summary>
        /// Built on first use: it needs the adaptor from Initialize for the external handler
        /// (device reads of the units, tag and user).
        /// </summary>
        private ExpandFcwHandlerManager FcwHandlerManager
        {
            get
            {
                if (this.fcwHandlerManager == null)
                {
                    this.fcwHandlerManager = new ExpandFcwHandlerManager(new DtmExternalMessageHandler(this.functionAdaptor));
                }

                return this.fcwHandlerManager;
            }
        }

        public void Initialize(IFunctionAdaptor ifunctionAdaptor)
        {
            this.functionAdaptor = ifunctionAdaptor;
        }

        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            return this.funcResult.BeginInvoke(requestMessages, callback, asyncState);
        }

        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            return this.funcResult.EndInvoke(asyncResult);
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<ParameterInfo> GetParameterInfoCollection()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A request the chain fails on leaves its slot null; one it does not take is answered
        /// with no FCW response inside.
        /// </summary>
        private FdtList<DtmResponseMessage> ProcessDtmMessage(FdtList<DtmRequestMessage> request)
        {
            if (request == null)
            {
                return null;
            }

            var response = new FdtList<DtmResponseMessage>();
            foreach (FcwDtmRequestMessage dtmRequest in request)
            {
                ExpandFcwDtmResponseMessage dtmResponse = null;
                if (dtmRequest != null)
                {
                    try
                    {
                        dtmResponse = new ExpandFcwDtmResponseMessage(this.FcwHandlerManager.GetMessageHandler.ProcessDtmMessage(dtmRequest.FcwRequestMessage));
                    }
                    catch (Exception)
                    {
                    }
                }

                response.Add(dtmResponse);
            }

            return response;
        }
    }
}
