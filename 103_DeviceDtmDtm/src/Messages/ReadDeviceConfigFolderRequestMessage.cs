/*
 * Request message that declares no data members beyond those of DtmRequestMessage.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class ReadDeviceConfigFolderRequestMessage : DtmRequestMessage
    {
        public ReadDeviceConfigFolderRequestMessage(int functionId)
        {
        }
    }
}
