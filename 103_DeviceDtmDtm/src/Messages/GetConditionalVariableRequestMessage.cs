/*
 * Request and response pair where the request carries no fields and the response returns a single
 * boolean.
 */
using Fdt.Dtm;
using System.Runtime.Serialization;

namespace DeviceDtm.Dtm.Messages
{
    /// <summary>
    /// シンボル名検索に必要であればtrueを返すRequest
    /// </summary>
    [DataContract]
    public class GetConditionalVariableRequestMessage : DtmRequestMessage
    {
        /// <summary>
        /// 初期化
        /// </summary>
        public GetConditionalVariableRequestMessage() { } 
    }

    /// <summary>
    /// シンボル名検索に必要であればtrueを返すResponse
    /// </summary>
    [DataContract]
    public class GetConditionalVariableResponseMessage : DtmResponseMessage
    {
        /// <summary>
        /// Result has a private setter, so outside of serialization this constructor is the only
        /// place it can be set.
        /// </summary>
        public GetConditionalVariableResponseMessage(bool result)
        {
            this.Result = result;
        }

        /// <summary>
        /// 処理結果格納用
        /// </summary>
        [DataMember]
        public bool Result { get; private set; }
    }
}
