/*
 * Response carrying one CustomInfo object, set by the constructor and read-only afterwards through
 * a private setter.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetCustomInfoResponseMessage : DtmResponseMessage
    {
        public GetCustomInfoResponseMessage(CustomInfo customInfo)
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
