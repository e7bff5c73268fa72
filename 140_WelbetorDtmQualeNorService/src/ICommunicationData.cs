using System;
using System.Collections;

namespace Welbetor.Dtm.QualeNor.Service
{
    /// <summary>
    /// Holds one command exchange; RequestPaket and ReplyPaket carry split or remaining packets
    /// beyond RequestData and ReplyData.
    /// </summary>
    public interface ICommunicationData
    {
        /// <summary>
        /// CMD番号
        /// </summary>
        short Cmd { get; set; }
        /// <summary>
        /// Requestデータ
        /// </summary>
        Byte[] RequestData { get; set; }
        /// <summary>
        /// Replyデータ
        /// </summary>
        Byte[] ReplyData { get; set; }
        /// <summary>
        /// Request CMD 187専用 分割時使用
        /// </summary>
        ArrayList RequestPaket { get; set; }
        /// <summary>
        /// Reply残りデータ取得用
        /// </summary>
        ArrayList ReplyPaket { get; set; }
        /// <summary>
        /// 逆バイトオーダー使用 ture:逆順
        /// </summary>
        bool ReverseByteOrderFlag { get; set; }
    }
}
