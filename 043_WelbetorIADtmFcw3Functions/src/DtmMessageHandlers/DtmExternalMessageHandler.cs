/*
 * Adapts FCW requests to the DTM request-handler chain as asynchronous DTM operations. The
 * constructor builds the chain once through DtmHandlerCreator, with the units handler at its head.
 * BeginSendMessage wraps each request with a fresh Guid and queues an operation on the adaptor's
 * DtmOperation service; the operation's body passes the request down the chain, and the operation
 * itself is returned as the IAsyncResult. EndSendMessage then yields the FCW response carried by
 * the chain's answer, or null when nothing answered or the chain failed.
 */
namespace Welbetor.IA.Dtm.Fcw3.Functions.DtmMessageHandlers
{
    using Fdt;
    using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
    using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Welbetor.IA.Dtm.AdvanceFunction.Interface;
    using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
    using Welbetor.IA.Dtm.Fcw3.Functions.Datatypes;
    using Welbetor.IA.Fcw.Datatypes.Messages;
    using Welbetor.IA.Fcw.Interfaces;
    using System;

    public class DtmExternalMessageHandler : IFcwExternalMessageHandler
    {
        private readonly IFunctionAdaptor functionAdaptor;
        private readonly DtmRequestHandler handler;

        public DtmExternalMessageHandler(IFunctionAdaptor iFunctionAdaptor)
        {
            if (iFunctionAdaptor == null)
                throw new ArgumentNullException("iFunctionAdaptor");

            // Checked up front because BeginSendMessage starts every operation through this
            // service.
            if (iFunctionAdaptor.DtmOperation == null)
                throw new ArgumentException("DtmOperation can't be null.", "iFunctionAdaptor");

            this.functionAdaptor = iFunctionAdaptor;
            DtmHandlerCreator dtmHandlerCreator = new DtmHandlerCreator();
            // A null head means the chain holds only the built-in units, data and save handlers.
            this.handler = dtmHandlerCreator.GetMessageHandler(null, iFunctionAdaptor);
        }

        public IAsyncResult BeginSendMessage(FcwRequestMessage request, AsyncCallback callback, object asyncState)
        {
            Fcw3DtmRequestMessage dtmRequest = new Fcw3DtmRequestMessage(Guid.NewGuid(), request);
            // Returning null from the body, rather than throwing, means no answer; argument and
            // FDT operation failures raised by any handler in the chain end here as null.
            DtmOperation<FcwResponseMessage> dtmOperation = new DtmOperation<FcwResponseMessage>("BeginSendMessage", context =>
            {
                if (this.handler == null)
                {
                    return null;
                }

                FcwDtmResponseMessage dtmResponse;
                try
                {
                    dtmResponse = this.handler.ProcessDtmMessage(dtmRequest);
                }
                catch (ArgumentNullException)
                {
                    return null;
                }
                catch (FdtOperationFailedException)
                {
                    return null;
                }

                if (dtmResponse == null)
                {
                    return null;
                }

                return dtmResponse.FcwResponseMessage;
            }, callback, asyncState);

            // The operation is started in serial mode on the adaptor's service, and the same
            // object is returned, so EndSendMessage must be given it.
            this.functionAdaptor.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Serial);

            return dtmOperation;
        }

        public FcwResponseMessage EndSendMessage(IAsyncResult asyncResult)
        {
            return DtmOperation<FcwResponseMessage>.End(asyncResult);
        }
    }
}
