/*
 * Request and response that both carry a sequence of Parameter objects, declared as IEnumerable
 * but built from a List. Each message type registers Parameter as a known type for the serializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Welbetor.IA.Fcw.Calculations.Datatypes.Parameter;
using Parameter = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    [KnownType(typeof(Parameter))]
    public class GetDataFromDatasetRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public IEnumerable<Parameter> Parameters { get; set; }
        /// <summary>
        /// The list is stored by reference, so changes the caller makes to it afterwards show in
        /// Parameters until the message is serialized.
        /// </summary>
        public GetDataFromDatasetRequestMessage(List<Parameter> param) => Parameters = param;
    }

    [DataContract]
    [KnownType(typeof(Parameter))]
    public class GetDataFromDatasetResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public IEnumerable<Parameter> Parameters { get; set; }
        public GetDataFromDatasetResponseMessage(List<Parameter> param)
        {
            Parameters = param;
        }
    }
}
