/*
 * Request carrying one CustomInfo object, stored as the constructor receives it and kept behind a
 * private setter.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class SetCustomInfoRequestMessage : DtmRequestMessage
    {
        public SetCustomInfoRequestMessage(CustomInfo customInfo)
        {
            CustomInfo = customInfo;
        }

        [DataMember]
        public CustomInfo CustomInfo
        {
            get;
            private set;
        }
    }
}
