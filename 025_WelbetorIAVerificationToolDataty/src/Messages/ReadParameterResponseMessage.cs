using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    /// <summary>
    /// Read Parameter Response Message
    /// </summary>
    [DataContract]
    [KnownType(typeof(VerificationToolParameter))]
    public class ReadParameterResponseMessage : VerificationToolResponseMessage
    {
        /// <summary>
        /// Gets or sets the parameter datas.
        /// </summary>
        /// <value>
        /// The parameter datas.
        /// </value>
        [DataMember]
        public List<VerificationToolParameter> ParameterDatas { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is succeed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is succeed; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsSucceed { get; set; }

    }
}
