using Fdt.Dtm;

namespace DeviceDtm.Dtm.Messages
{
    /// <summary>
    /// Abort処理リクエスト
    /// </summary>
    public class SetMethodAbortRequestMessage : DtmRequestMessage
    {
        
    }

    /// <summary>
    /// Abort処理レスポンス
    /// </summary>
    public class SetMethodAbortResponseMessage : DtmResponseMessage
    {
        
    }
}
