/*
 * Declares two sealed event messages, UploadFromDeviceRequestMessage and
 * DownloadToDeviceRequestMessage. Each derives from DtmEventMessage and declares no data members
 * of its own.
 */
using System.Runtime.Serialization;
using Fdt.Dtm;
using Fdt.Dtm.Infrastructure.DataTypes;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public sealed class UploadFromDeviceRequestMessage : DtmEventMessage
    {
        public UploadFromDeviceRequestMessage()
        {
            
        }
    }

    [DataContract]
    public sealed class DownloadToDeviceRequestMessage : DtmEventMessage
    {
        public DownloadToDeviceRequestMessage()
        {
            
        }
    }
}
