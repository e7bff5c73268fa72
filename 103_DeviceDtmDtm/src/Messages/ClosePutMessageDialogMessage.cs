/*
 * Event message with no payload of its own, sent as a DtmEventMessage.
 */
namespace DeviceDtm.Dtm.Messages
{
    public class ClosePutMessageDialogMessage : Fdt.Dtm.DtmEventMessage
    {
    }
}
