/*
 * Response contract returning a list of WriteParameterResponseInfo entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Welbetor.IA.Device.AdvFunc.Datatypes.Parameters;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Message
{
    [DataContract]
    [KnownType(typeof(ParameterData))]
    public class WriteParameterResponseMessage : AdvFuncResponseMessage
    {
        /// <summary>
        /// The serialized member name comes from this property name, so renaming it changes the
        /// wire element that the other side expects.
        /// </summary>
        [DataMember]
        public List<WriteParameterResponseInfo> Reponses { get; set; }

    }
}
