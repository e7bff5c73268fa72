// Stand-in for the child communication of the HART communication DTM (modem) that the frame puts above a device DTM: one channel with one field device (FieldDevice.Device) on it. A connect to the device's polling address opens a connection; each HART transaction of an open connection goes to the device and its answer comes back as a HartTransactionResponse (response code and field device status; no status and an error when the device does not reply). Every call completes before it returns.
using System;
using System.Collections.Generic;
using System.Threading;
using Fdt.Communication;
using Fdt.Communication.Hart;
using Fdt.Dtm.CommonComponent.Contract.Topology;

namespace Fdt.Dtm.CommonComponent.Infrastructure
{
    public class HartDeviceChildCommunication : IChildCommunication
    {
        private readonly object _Sync = new object();
        private readonly HashSet<Guid> _Connections = new HashSet<Guid>();

        public HartDeviceChildCommunication(FieldDevice.Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            Device = device;
        }

        public FieldDevice.Device Device { get; private set; }

        public IAsyncResult BeginConnect(string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState)
        {
            return Completed.Run(() =>
            {
                var hartRequest = request as HartConnectRequest;
                if (hartRequest == null)
                {
                    throw new FdtOperationFailedException("A HART channel connects with a HART connect request only.");
                }
                if (hartRequest.DeviceAddress != null && hartRequest.DeviceAddress.PollingAddress != Device.PollingAddress)
                {
                    throw new FdtOperationFailedException(string.Format("No device answers at polling address {0}.", hartRequest.DeviceAddress.PollingAddress));
                }
                var communicationReference = Guid.NewGuid();
                lock (_Sync)
                {
                    _Connections.Add(communicationReference);
                }
                return new HartConnectResponse(communicationReference, Device.Preambles, true, hartRequest.DeviceAddress);
            }, callback, asyncState);
        }

        public void CancelConnect(IAsyncResult asyncResult)
        {
        }

        public ConnectResponse EndConnect(IAsyncResult asyncResult)
        {
            return (ConnectResponse)Completed.End(asyncResult);
        }

        public IAsyncResult BeginCommunicationRequest(string channelId, FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            return Completed.Run(() =>
            {
                lock (_Sync)
                {
                    if (!_Connections.Contains(communicationReference))
                    {
                        throw new FdtOperationFailedException("The communication reference names no open connection.");
                    }
                }
                var responses = new FdtList<TransactionResponse>();
                foreach (var request in requests)
                {
                    var hartRequest = (HartTransactionRequest)request;
                    byte[] data;
                    int code = Device.Hart(hartRequest.CommandNumber, hartRequest.CommunicationData, out data);
                    if (code == FieldDevice.Device.NoReply)
                    {
                        responses.Add(new HartTransactionResponse(hartRequest.CommandNumber, new HartStatus(null, 0), new byte[0])
                        {
                            ErrorInformation = new CommunicationError { ErrorDescriptor = "The device did not reply." },
                        });
                    }
                    else
                    {
                        responses.Add(new HartTransactionResponse(hartRequest.CommandNumber, new HartStatus((byte)code, Device.FieldDeviceStatus), data ?? new byte[0]));
                    }
                }
                return responses;
            }, callback, asyncState);
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult)
        {
        }

        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult)
        {
            return (FdtList<TransactionResponse>)Completed.End(asyncResult);
        }

        public IAsyncResult BeginDisconnect(string channelId, DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return Completed.Run(() =>
            {
                lock (_Sync)
                {
                    _Connections.Remove(request.CommunicationReference);
                }
                return new HartDisconnectResponse(request.CommunicationReference);
            }, callback, asyncState);
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult)
        {
            return (DisconnectResponse)Completed.End(asyncResult);
        }

        /// <summary>A call that has completed: its result or failure, handed out by End.</summary>
        private sealed class Completed : IAsyncResult
        {
            private object _Result;
            private Exception _Exception;

            public static IAsyncResult Run(Func<object> body, AsyncCallback callback, object asyncState)
            {
                var completed = new Completed { AsyncState = asyncState };
                try
                {
                    completed._Result = body();
                }
                catch (Exception ex)
                {
                    completed._Exception = ex;
                }
                if (callback != null)
                {
                    callback(completed);
                }
                return completed;
            }

            public static object End(IAsyncResult asyncResult)
            {
                var completed = (Completed)asyncResult;
                if (completed._Exception != null)
                {
                    throw completed._Exception;
                }
                return completed._Result;
            }

            public object AsyncState { get; private set; }

            public WaitHandle AsyncWaitHandle
            {
                get { return new ManualResetEvent(true); }
            }

            public bool CompletedSynchronously
            {
                get { return true; }
            }

            public bool IsCompleted
            {
                get { return true; }
            }
        }
    }
}
