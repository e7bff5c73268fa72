/*
 * Response carrying a boolean result. Its setter is protected, so derived message types may change
 * it.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class SetCustomInfoResponseMessage : DtmResponseMessage
    {
        public SetCustomInfoResponseMessage(bool result)
        {
            Result = result;
        }

        [DataMember]
        public bool Result
        {
            get;
            protected set;
        }
    }
}
