/*
 * Response carrying a write-protect value, a response code byte, a device status byte and
 * communication error data, all filled in by the constructor.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DataTypes;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetWriteProtectValueResponseMessage : DtmResponseMessage
    {
        public GetWriteProtectValueResponseMessage(WriteProtectEnum writeProtect, byte responseCode, byte deviceStatus, bool isCommunicationError)
        {
            WriteProtect = writeProtect;
            _ResponseCode = responseCode;
            _DeviceStatus = deviceStatus;
            // Wraps the boolean flag in a new CommunicationErrorData along with an empty string.
            // Unlike the other members, CommunicationError keeps a public setter and can be
            // replaced later.
            CommunicationError = new CommunicationErrorData(isCommunicationError, "");
        }

        [DataMember]
        public WriteProtectEnum WriteProtect
        {
            get;
            private set;
        }

        [DataMember]
        public byte _ResponseCode
        {
            get;
            private set;
        }

        [DataMember]
        public byte _DeviceStatus
        {
            get;
            private set;
        }

        [DataMember]
        public CommunicationErrorData CommunicationError
        {
            get;
            set;
        }
    }
}
