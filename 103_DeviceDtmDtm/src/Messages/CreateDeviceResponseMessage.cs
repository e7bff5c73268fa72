/*
 * Serializable DTM response carrying one success flag, which is true when the constructor is
 * called without an argument.
 */
namespace DeviceDtm.Dtm.Messages
{
    using Fdt.Dtm;
    using System.Runtime.Serialization;

    [DataContract]
    public class CreateDeviceResponseMessage : DtmResponseMessage
    {
        public CreateDeviceResponseMessage(bool result = true)
        {
            this.result = result;
        }

        [DataMember]
        public bool result { get; private set; }
    }
}
