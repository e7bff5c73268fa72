/*
 * Request message that declares no data members of its own.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class ReadConfigFolderRequestMessage : DtmRequestMessage
    {
        public ReadConfigFolderRequestMessage(int functionId)
        {
        }
    }
}
