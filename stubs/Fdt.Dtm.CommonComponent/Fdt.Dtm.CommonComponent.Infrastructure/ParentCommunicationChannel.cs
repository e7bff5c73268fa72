// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Infrastructure.ParentCommunicationChannel: the parent channel of a device DTM as the frame connects it: a channel of the communication DTM above it; every call goes to the child communication of that DTM for the channel.
using System;
using Fdt.Communication;
using Fdt.Dtm.CommonComponent.Contract.Topology;

namespace Fdt.Dtm.CommonComponent.Infrastructure
{
    public class ParentCommunicationChannel : IParentCommunicationChannel, IParentCommunication
    {
        private readonly IChildCommunication _ChildCommunication;
        private readonly string _ChannelId;

        public ParentCommunicationChannel(IChildCommunication childCommunication, string channelId)
        {
            if (childCommunication == null)
            {
                throw new ArgumentNullException("childCommunication");
            }
            _ChildCommunication = childCommunication;
            _ChannelId = channelId;
            LastDeviceTypeCheckResult = DeviceTypeCheckResult.CheckNotPerformYet;
        }

        /// <summary>The parent channel of a device DTM whose device sits on a HART channel of its own.</summary>
        public ParentCommunicationChannel(FieldDevice.Device device)
            : this(new HartDeviceChildCommunication(device), "HART")
        {
        }

        public bool UseSequentialCommunication { get; set; }

        public IParentCommunication Communication
        {
            get { return this; }
        }

        /// <summary>The result the device DTM last reported from its device type check.</summary>
        public DeviceTypeCheckResult LastDeviceTypeCheckResult { get; private set; }

        public IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return _ChildCommunication.BeginConnect(_ChannelId, request, progress, abortCallback, callback, asyncState);
        }

        public void CancelConnect(IAsyncResult asyncResult)
        {
            _ChildCommunication.CancelConnect(asyncResult);
        }

        public ConnectResponse EndConnect(IAsyncResult asyncResult)
        {
            return _ChildCommunication.EndConnect(asyncResult);
        }

        public IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return _ChildCommunication.BeginDisconnect(_ChannelId, request, progress, callback, asyncState);
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
        {
            return _ChildCommunication.EndDisconnect(asyncResult);
        }

        public IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            return _ChildCommunication.BeginCommunicationRequest(_ChannelId, requests, communicationReference, progress, callback, asyncState);
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
            _ChildCommunication.CancelCommunicationRequest(asyncResult);
        }

        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            return _ChildCommunication.EndCommunicationRequest(asyncResult);
        }

        public void SetDeviceTypeCheckResult(DeviceTypeCheckResult result)
        {
            LastDeviceTypeCheckResult = result;
        }
    }
}
