/*
 * Data-contract messages for raw command exchanges. A request holds a short command number and its
 * request bytes. A response holds the response bytes, a response code byte, a device status byte
 * and a CommunicationErrorData built from a flag. The AFP variants add an Ids dictionary from
 * string to Guid to both the request and the response. Constructors store the given array and
 * dictionary references without copying them.
 */
using System;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DtmMessages;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetItemValueRequestCommandMessage : DtmRequestMessage
    {
        public GetItemValueRequestCommandMessage(Guid invokeId, short cmd, byte[] requestData)
        { 
            this.Cmd = cmd;
            this.RequestByte = requestData;
        }

        [DataMember]
        public short Cmd { get; private set; }
        [DataMember]
        public byte[] RequestByte { get; private set; }
    }

    [DataContract]
    public class GetItemValueRequestCommandMessageAFP : DtmRequestMessage
    {
        public GetItemValueRequestCommandMessageAFP(System.Collections.Generic.Dictionary<string, Guid> ids, short cmd, byte[] requestData)
        {
            this.Cmd = cmd;
            this.RequestByte = requestData;

            this.Ids = ids;
        }

        [DataMember]
        public short Cmd { get; private set; }
        [DataMember]
        public byte[] RequestByte { get; private set; }
        /// <summary>
        /// Ids has a protected setter, so derived message types can replace it, while Cmd and
        /// RequestByte stay fixed after construction.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.Dictionary<string, Guid> Ids { get; protected set; }

    }

    [DataContract]
    public class GetItemValueResponseCommandMessage : DtmResponseMessage
    {
        /// <summary>
        /// isCommunicationError defaults to false, so a caller that passes only the three payload
        /// values gets CommunicationErrorData built from false.
        /// </summary>
        public GetItemValueResponseCommandMessage(byte[] responseData, byte responseCode, byte deviceStatus, bool isCommunicationError = false)
        {
            this.ResponseData = responseData;
            this.ResponseCode = responseCode;
            this.DeviceStatus = deviceStatus;
            this.CommunicationError = new CommunicationErrorData(isCommunicationError);
        }

        [DataMember]
        public byte[] ResponseData { get; private set; }
        [DataMember]
        public byte ResponseCode { get; private set; }
        [DataMember]
        public byte DeviceStatus { get; private set; }
        /// <summary>
        /// Unlike the other members, CommunicationError has a public setter and can be replaced
        /// after construction.
        /// </summary>
        [DataMember]
        public CommunicationErrorData CommunicationError { get; set; }
    }

    [DataContract]
    public class GetItemValueResponseCommandMessageAFP : DtmResponseMessage
    {
        public GetItemValueResponseCommandMessageAFP(System.Collections.Generic.Dictionary<string, Guid> ids, byte[] responseData, byte responseCode, byte deviceStatus, bool isCommunicationError = false)
        {
            this.ResponseData = responseData;
            this.ResponseCode = responseCode;
            this.DeviceStatus = deviceStatus;
            this.CommunicationError = new CommunicationErrorData(isCommunicationError);

            this.Ids = ids;
        }

        [DataMember]
        public byte[] ResponseData { get; private set; }
        [DataMember]
        public byte ResponseCode { get; private set; }
        [DataMember]
        public byte DeviceStatus { get; private set; }
        [DataMember]
        public CommunicationErrorData CommunicationError { get; set; }
        [DataMember]
        public System.Collections.Generic.Dictionary<string, Guid> Ids { get; protected set; }
    }
}
