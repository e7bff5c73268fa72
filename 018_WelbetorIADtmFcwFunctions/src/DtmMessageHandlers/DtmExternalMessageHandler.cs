using System;
using Fdt;
using Welbetor.IA.Dtm.AdvanceFunction.Interface;
using Welbetor.IA.Dtm.Fcw.Functions.Datatypes.Messages;
using Welbetor.IA.Fcw;
using Welbetor.IA.Fcw.Datatypes.Messages;
using Welbetor.IA.Fcw.Interfaces;
using Fdt.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace Welbetor.IA.Dtm.Fcw.Functions.DtmMessageHandlers
{
    /// <summary>
    /// Handles external message use in DTM actions.
    /// </summary>
    public class DtmExternalMessageHandler : IFcwExternalMessageHandler
    {
        #region - Member(s)

        private IFunctionAdaptor functionAdaptor;

        private DtmRequestHandler handler;

        #endregion

        #region - Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="DtmExternalMessageHandler"/> class.
        /// </summary>
        /// <param name="iFunctionAdaptor">Function adaptor instance [IN]</param>
        /// <exception cref="ArgumentNullException">Passed functionAdaptor is null</exception>
        /// <exception cref="ArgumentException">Passed functionAdaptor doesn't have 
        /// valid instance of DtmOperations</exception>
        public DtmExternalMessageHandler(IFunctionAdaptor iFunctionAdaptor)
        {
            // Both checks run before any field is set, so a rejected adaptor leaves no partly
            // built handler.
            if (iFunctionAdaptor == null)
            {
                throw new ArgumentNullException("iFunctionAdaptor");
            }

            // The adaptor must have a DtmOperation because every send is started through it as a
            // background operation.
            if (iFunctionAdaptor.DtmOperation == null)
            {
                throw new ArgumentException("DtmOperation can't be null.", "iFunctionAdaptor.DtmOperation");
            }

            functionAdaptor = iFunctionAdaptor;
            var dtmHandlerCreator = new DtmHandlerCreator();
            // Passing null puts nothing in front of the chain, so the head is the units handler,
            // then data, then save.
            handler = dtmHandlerCreator.GetMessageHandler(null, iFunctionAdaptor);
        }

        #endregion

        #region - IFcwExternalMessageHandler's methods implementation

        /// <summary>
        /// Sends a message to the DTM specified by the operationTag.
        /// </summary>
        /// <param name="request">DTM Fcw request message to send.</param>
        /// <param name="callback">Asynchronous callback.</param>
        /// <param name="asyncState">Asynchronous state.</param>
        /// <returns>
        /// An asynchronous result.
        /// </returns>
        public IAsyncResult BeginSendMessage(
            FcwRequestMessage request,
            AsyncCallback callback,
            object asyncState)
        {
            // Each call wraps the host request with a new Guid, so every DTM request carries its
            // own identity.
            var dtmFcwRequestMessage = new FcwDtmRequestMessage(Guid.NewGuid(), request);
            var dtmOperation = new
         DtmOperation<FcwResponseMessage>("BeginSendMessage", (context) =>
         {
             FcwDtmResponseMessage dtmResponseMessage = null;
             // The handler is set only in the constructor. If it is null, the operation completes
             // with a null response instead of throwing.
             if (handler == null)
             {
                 return null;
             }

             // Null-argument and operation-failed errors from the chain both become a null
             // response. Any other exception leaves the lambda.
             try
             {
                 dtmResponseMessage = handler.ProcessDtmMessage(dtmFcwRequestMessage);
             }
             catch (ArgumentNullException)
             {
                 return null;
             }
             catch (FdtOperationFailedException)
             {
                 return null;
             }

             // A null response means no handler in the chain took the request type, or the handler
             // produced nothing.
             if (dtmResponseMessage == null)
             {
                 return null;
             }

             return dtmResponseMessage.FcwResponseMessage;

         }, callback, asyncState);
            // The returned operation is the IAsyncResult that EndSendMessage later accepts.
            functionAdaptor.DtmOperation.Start(
         dtmOperation,
            DtmOperationExecutionType.Background);
            return dtmOperation;
        }

        /// <summary>
        /// Ends the send message.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns>DTM Fcw response</returns>
        public FcwResponseMessage EndSendMessage(IAsyncResult asyncResult)
        {
            // Expects the IAsyncResult returned by BeginSendMessage.
            return DtmOperation<FcwResponseMessage>.End(asyncResult);
        }

        #endregion

    }
}
