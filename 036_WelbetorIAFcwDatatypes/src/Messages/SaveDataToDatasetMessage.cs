/*
 * Request carrying a required sequence of Parameter to store, answered by an empty response; only
 * the request registers Parameter as a known type, since the response carries no parameters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Parameter = Welbetor.IA.Fcw.Calculations.Datatypes.Parameter.Parameter;

namespace Welbetor.IA.Fcw.Datatypes.Messages
{
    [DataContract]
    [KnownType(typeof(Parameter))]
    public class SaveDataToDatasetRequestMessage : FcwRequestMessage
    {
        [DataMember(IsRequired = true)]
        public IEnumerable<Parameter> Parameters { get; set; }
        public SaveDataToDatasetRequestMessage(List<Parameter> param) => Parameters = param;
    }

    [DataContract]
    public class SaveDataToDatasetResponseMessage : FcwResponseMessage
    {
    }
}
