using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Write VF parameter response message
    /// </summary>
    [DataContract]
    [KnownType(typeof(WriteParameterResponseInfo))]
    public class WriteVFParameterResponseMessage : Welbetor.IA.Device.AdvFunc.Datatypes.Message.AdvFuncResponseMessage
    {
        /// <summary>
        /// List of write parameter response data
        /// </summary>
        [DataMember]
        public List<WriteParameterResponseInfo> Responses { get; set; }

    }
}
