/*
 * Request that names the parameters to load as strings. Parameters is null until the sender
 * assigns a list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// 加载设备参数的请求消息
    /// </summary>
    [DataContract]
    public class LoadFromDatasetRequestMessage:VerificationToolRequestMessage
    {
        [DataMember]
        public List<string> Parameters
        {
            set;
            get;
        }
    }
}
