/*
 * Event message with no payload, declared as a data contract so it can be serialized.
 */
namespace DeviceDtm.Dtm.Messages
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public sealed class UploadSetControlLoadingUIEventMessage : Fdt.Dtm.DtmEventMessage
    {
        public UploadSetControlLoadingUIEventMessage() : base()
        {
        }
    }
}
