/*
 * Declares how callers talk to a device: send one command's request and get its reply bytes
 * through a callback, or send a set of requests and receive replies keyed by request.
 */
using System;
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor.Service
{
    /// <summary>
    /// Byte-array elements and dictionary keys compare by reference, not by content, so two arrays
    /// holding equal bytes count as different requests.
    /// </summary>
    public interface ICommunication

    {
        /// <summary>
        ///  通信単発のみ使用：通常はこのメソッドを使用することを推奨
        /// </summary>
        int CommunicationDevice(short cmd, byte[] Reqeust, Action<byte[]> callbackAction);
        /// <summary>
        /// 変更時使用、複数通信を実行する場合にはこのメソッドを使用すること
        /// 本メソッドを使用する際は、TransactionMode=1で固定
        /// </summary>
        int CommunicationDevice(HashSet<byte[]> requests, Action<Dictionary<byte[], byte[]>> response);

    }
}
