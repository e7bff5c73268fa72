/*
 * Units request and response with the same shape: each holds a required sequence of Parameter, set
 * from a List, and registers Parameter as a known type.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Parameter = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter;
namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract, KnownType(typeof(Parameter))]
    public class GetUnitsRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public IEnumerable<Parameter> Parameters { get; set; }
        /// <summary>
        /// A null list is accepted and stored; nothing here checks the argument.
        /// </summary>
        public GetUnitsRequestMessage(List<Parameter> param) => Parameters = param;
    }

    [DataContract, KnownType(typeof(Parameter))]
    public class GetUnitsResponseMessage : FcwResponseMessage
    {
        [DataMember(IsRequired = true)]
        public IEnumerable<Parameter> Parameters { get; set; }
        public GetUnitsResponseMessage(List<Parameter> param) => Parameters = param;
    }
}
