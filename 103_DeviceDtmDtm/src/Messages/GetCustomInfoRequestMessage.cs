/*
 * Request message with no data members of its own and an empty constructor.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetCustomInfoRequestMessage : DtmRequestMessage
    {
        public GetCustomInfoRequestMessage()
        { }
    }
}
