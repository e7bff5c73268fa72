/*
 * Response returning a success flag and a list of ParameterDataValue results, beside the inherited
 * ErrorInfo. The KnownType on ParameterDataValue lets the serializer resolve the list's element
 * type.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;

using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.DRS.Service.Datatypes.Parameter;

namespace Welbetor.IA.DRS.Service.Datatypes.Messages
{
    [DataContract]
    [KnownType(typeof(ParameterDataValue))]
    public class GetParameterValueResponseMessage : DRSServiceResponseMessage
    {
        [DataMember]
        public bool IsSucceed { get; set; }
        [DataMember]
        public List<ParameterDataValue> Values { get; set; }
    }
}
