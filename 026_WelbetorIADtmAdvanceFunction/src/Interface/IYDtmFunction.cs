using System;
using Fdt;
using Fdt.Dtm;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using System.Collections.Generic;

namespace Welbetor.IA.Dtm.AdvanceFunction.Interface
{
    /// <summary>
    /// The IYDtmFunction interface provides methods to send dtm messages to a function DTM
    /// and to receive messages from it.
    /// </summary>
    public interface IYDtmFunction
    {
        /// <summary>
        /// Must be called with the frame's adaptor before any messages are sent.
        /// </summary>
        void Initialize(IFunctionAdaptor functionComponent);

        /// <summary>
        /// The dtm message model is based on the concept of a request/response message.
        /// For each FdtList&lt;DtmRequestMessage&gt;, the sender
        /// will typically receive a FdtList&lt;DtmResponseMessage&gt;.
        /// "DtmRequestMessage" can either be one of ChannelSendMessage, DeviceAccessMessage or 
        /// NotificationMessage. "DtmResponseMessage" can either be one of ChannelSendResponse, DeviceAccessResponse or 
        /// NotificationResponse
        /// </summary>
        /// <param name="requestMessages">The message.</param>
        /// <param name="progress"></param>
        /// <param name="callback"></param>
        /// <param name="asyncState"></param>
        FdtList<DtmResponseMessage> EndSendMessages(IAsyncResult asyncResult);
        /// <summary>
        /// Begin, Cancel and End follow the IAsyncResult pattern, so Cancel and End take the handle
        /// returned by BeginSendMessages.
        /// </summary>
        void CancelSendMessages(IAsyncResult asyncResult);
        /// <summary>
        /// Each request list typically yields a response list; progress may report partial
        /// responses before End.
        /// </summary>
        IAsyncResult BeginSendMessages(FdtList<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progress, AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Gets the function's parameter information collection
        /// </summary>
        /// <returns>
        /// A collection of <see cref="ParameterInfo"/>s
        /// </returns>
        IEnumerable<ParameterInfo> GetParameterInfoCollection();
    }
}
