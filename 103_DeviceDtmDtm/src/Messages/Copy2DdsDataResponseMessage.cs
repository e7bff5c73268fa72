/*
 * Response carrying one boolean result, which is true when the constructor is called without an
 * argument.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class Copy2DdsDataResponseMessage : DtmResponseMessage
    {
        public Copy2DdsDataResponseMessage(bool result = true)
        {
            this.result = result;
        }

        [DataMember]
        public bool result
        {
            get;
            private set;
        }
    }
}
