using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Read VF parameter response message
    /// </summary>
    [DataContract]
    [KnownType(typeof(ReadParameterResponseInfo))]
    [KnownType(typeof(EnumValueInfo))]
    public class ReadVFParameterResponseMessage : Welbetor.IA.Device.AdvFunc.Datatypes.Message.AdvFuncResponseMessage
    {
        /// <summary>
        /// List of read parameter response data
        /// </summary>
        [DataMember]
        public List<ReadParameterResponseInfo> Responses { get; set; }

        /// <summary>
        /// List of enum variable from function
        /// </summary>
        [DataMember]
        public List<EnumValueInfo> EnumVariables { get; set; }
    }
}
