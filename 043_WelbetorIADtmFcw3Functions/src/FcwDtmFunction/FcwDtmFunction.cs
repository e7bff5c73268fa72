/*
 * Exposes FCW request handling as an asynchronous DTM function. BeginSendMessages runs
 * ProcessDtmMessage through a delegate asynchronously, and EndSendMessages collects its list. Each
 * request is passed to a handler manager, created on first use around a DtmExternalMessageHandler
 * for the adaptor given to Initialize, so Initialize must run before the first message.
 */
namespace Welbetor.IA.Dtm.Fcw3.Functions.FcwDtmFunction
{
    using Fdt;
    using Fdt.Dtm;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
    using Welbetor.IA.Fcw3.Common;
    using Welbetor.IA.Dtm.Fcw3.Functions.DtmMessageHandlers;
    using Welbetor.IA.Dtm.Fcw3.Functions.Datatypes;
    using Welbetor.IA.Fcw3;
    using System;
    using System.Collections.Generic;
    
    public class FcwDtmFunction : IYDtmFunction
    {
        private IFunctionAdaptor functionAdaptor = null;
        private Fcw3HandlerManager fcwHandlerManager;
        private readonly Func<FdtList<DtmRequestMessage>, FdtList<DtmResponseMessage>> funcResult;

        /// <summary>
        /// Created lazily on first access from whichever adaptor is set at that moment; a null
        /// adaptor makes the DtmExternalMessageHandler constructor throw.
        /// </summary>
        private Fcw3HandlerManager FcwHandlerManager
        {
            get
            {
                if (this.fcwHandlerManager == null)
                {
                    DtmExternalMessageHandler externalMessageHandler = new DtmExternalMessageHandler(this.functionAdaptor);
                    fcwHandlerManager = new Fcw3HandlerManager(externalMessageHandler);
                }

                return this.fcwHandlerManager;
            }
        }

        public FcwDtmFunction()
        {
            this.funcResult = this.ProcessDtmMessage;
            // Each new instance adds its own AssemblyResolve subscription.
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyUtil.OnAssemblyResolve;
        }

        public void CancelSendMessages(IAsyncResult asyncResult)
        {
            throw new NotSupportedException();
        }

        public FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult)
        {
            // Exceptions that ProcessDtmMessage throws outside its own try block surface here.
            return this.funcResult.EndInvoke(asyncResult);
        }

        public void Initialize(IFunctionAdaptor ifunctionAdaptor)
        {
            functionAdaptor = ifunctionAdaptor;
        }

        public IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState)
        {
            return this.funcResult.BeginInvoke(requestMessages, callback, asyncState);
        }

        public IEnumerable<AdvanceFunction.DataTypes.ParameterInfo> GetParameterInfoCollection()
        {
            throw new NotSupportedException();
        }

        private FdtList<DtmResponseMessage> ProcessDtmMessage(FdtList<DtmRequestMessage> request)
        {
            // A null list answers null rather than an empty list.
            if (request == null)
            {
                return null;
            }

            FdtList<DtmResponseMessage> response = new FdtList<DtmResponseMessage>();

            // Each element must be a Fcw3DtmRequestMessage or null; any other type throws an
            // InvalidCastException from the loop, outside the try block.
            foreach (Fcw3DtmRequestMessage dtmRequest in request)
            {
                Fcw3DtmResponseMessage dtmResponseMsg = null;

                if (dtmRequest != null)
                {
                    try
                    {
                        dtmResponseMsg = new Fcw3DtmResponseMessage(this.FcwHandlerManager.GetMessageHandler.ProcessDtmMessage(dtmRequest.FcwRequestMessage));
                    }
                    catch (Exception)
                    {
                    }
                }

                // A null or failed request adds a null entry, so the response list matches the
                // request list in count and order; for example, if the second of three requests
                // throws, the result is [r1, null, r3]. Errors from creating the handler manager
                // on first use fall within the try block too.
                response.Add(dtmResponseMsg);
            }

            return response;
        }
    }
}
