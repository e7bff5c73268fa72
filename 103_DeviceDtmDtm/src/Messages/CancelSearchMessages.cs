using System.Runtime.Serialization;
using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    /// <summary>
    /// Serch処理キャンセルrequestMessage
    /// </summary>
    [DataContract]
    public class CancelSearchRequestMessage : DtmRequestMessage
    {
    }

    /// <summary>
    /// Serch処理キャンセルresponseMessage
    /// </summary>
    [DataContract]
    public class CancelSearchResponseMessage : DtmResponseMessage
    {
    }
}
