/*
 * Defines a refresh event with no payload and a response type for uploading from the device, both
 * serializable data contracts that add no fields.
 */
namespace DeviceDtm.Dtm.Messages
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public sealed class UploadFromDeviceRefreshUIEventMessage : Fdt.Dtm.DtmEventMessage
    {
        public UploadFromDeviceRefreshUIEventMessage() : base()
        {
        }
    }


    #region [Communication With Form <- DTM]

    [System.Runtime.Serialization.DataContractAttribute()]
    public sealed class UploadFromDeviceResponseMessage : Fdt.Dtm.DtmResponseMessage
    {
        public UploadFromDeviceResponseMessage()
            : base()
        {
        }
    }

    #endregion
}
