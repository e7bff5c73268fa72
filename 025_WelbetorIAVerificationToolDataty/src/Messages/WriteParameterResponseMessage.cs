/*
 * Response to a parameter write. Both of its fields are serialized together with the inherited
 * ErrorInfo, and Parameter stays null unless the sender sets it.
 */
using Fdt.Dtm.DataAccess;
using System.Runtime.Serialization;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// 写参数返回消息
    /// </summary>
    [DataContract]
    public class WriteParameterResponseMessage : VerificationToolResponseMessage
    {
        /// <summary>
        /// 指示哪一个参数或者数据
        /// </summary>
        [DataMember]
        public string Parameter
        {
            set;
            get;
        }

        /// <summary>
        /// 指示是否成功
        /// </summary>
        [DataMember]
        public bool IsSucceed
        {
            set;
            get;
        }
    }
}
