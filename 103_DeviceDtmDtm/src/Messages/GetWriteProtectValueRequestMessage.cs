/*
 * Request message that declares no data members beyond those of DtmRequestMessage.
 */
using System.Runtime.Serialization;
using System;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetWriteProtectValueRequestMessage : DtmRequestMessage
    {
        public GetWriteProtectValueRequestMessage(Guid invokeId)
        {

        }
    }
}
