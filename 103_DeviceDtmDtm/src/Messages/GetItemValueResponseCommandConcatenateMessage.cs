/*
 * Response that returns raw data as a byte-array-to-byte-array map, together with a
 * CommunicationErrorData built from a flag that defaults to false.
 */
using System.Collections.Generic;
using Fdt.Dtm;
using System.Net.Sockets;
using System.Security.Permissions;
using System.Runtime.Serialization;
using Fdt.Dtm.Infrastructure.DtmMessages;

namespace DeviceDtm.Dtm.Messages
{
    [DataContract]
    public class GetItemValueResponseCommandConcatenateMessage : DtmResponseMessage
    {
        /// <summary>
        /// ResponseData keys are byte arrays, which a Dictionary compares by reference, so a lookup
        /// finds an entry only when given the same array instance that was used to fill the map.
        /// </summary>
        public GetItemValueResponseCommandConcatenateMessage(Dictionary<byte[], byte[]> responseData,
                                    bool isCommunicationError = false)
		{
            ResponseData = responseData;
            CommunicationError = new CommunicationErrorData(isCommunicationError, "");
		}

        /// <summary>
        /// 結果
        /// </summary>
        [DataMember]
        public Dictionary<byte[], byte[]> ResponseData { get; private set; }

        /// <summary>
        /// 通信エラーフラグを設定/取得する。
        /// </summary>
        /// <value>通信エラーフラグ</value>
        [DataMember]
        public CommunicationErrorData CommunicationError { get; set; }
    }
}
