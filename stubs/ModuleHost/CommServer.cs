// Stands in for the old frame's module host: its HART communication server (ISDKCommServer). It sends a module's
// HART command to the field device stand-in and answers through the module's status object: exclusive access is
// granted with STATUS_TRACTION_START, a transaction that got a reply ends with STATUS_TRACTION_END (the protocol
// object then holds the response code in Status and the reply bytes in ReplyData), one without a reply with
// STATUS_SENDMSG_TIMEOUT.
namespace ModuleHost
{
    using System.Collections.Generic;
    using FieldDevice;
    using SDKTYPELIBLib;

    public class CommServer : ISDKCommServer
    {
        private readonly Device device;

        public CommServer(Device device)
        {
            this.device = device;
        }

        public ISDKCommClient Client { get; private set; }

        /// <summary>
        /// The HART commands sent through this server, in order.
        /// </summary>
        public List<int> Commands { get; } = new List<int>();

        /// <summary>
        /// True between a granted RequestExclusive and ReleaseExclusive.
        /// </summary>
        public bool Exclusive { get; private set; }

        public void Attach(ISDKCommClient pClient)
        {
            Client = pClient;
        }

        public void Detach()
        {
            Client = null;
        }

        public void RequestExclusive(ISDKAsyncStatus pStatus)
        {
            Completion.Post(() =>
            {
                Exclusive = true;
                pStatus.Status = enumSDKAsyncStatus.STATUS_TRACTION_START;
            });
        }

        public void ReleaseExclusive()
        {
            Exclusive = false;
        }

        public void AsynchronousTransaction(ISDKAsyncStatus pStatus, ISDKHProtocol pProtocol)
        {
            int command = pProtocol.Command;
            Commands.Add(command);
            byte[] request = pProtocol.RequestData as byte[];
            Completion.Post(() =>
            {
                byte[] data;
                int code = device.Hart(command, request, out data);
                if (code == Device.NoReply)
                {
                    pStatus.ErrorInformation = "The device did not reply.";
                    pStatus.Status = enumSDKAsyncStatus.STATUS_SENDMSG_TIMEOUT;
                    return;
                }
                pProtocol.Status = code;
                pProtocol.ErrorCode = null;
                pProtocol.ReplyData = data;
                pStatus.Status = enumSDKAsyncStatus.STATUS_TRACTION_END;
            });
        }
    }
}
