/*
 * Response that returns the loaded parameters and a success flag. VerificationToolParameter is
 * registered as a known type for the data-contract serializer, and the list is null unless
 * assigned.
 */
using System.Collections.Generic;
using Fdt.Dtm.DataAccess;
using System.Runtime.Serialization;
using Welbetor.IA.VerificationTool.Datatypes.Parameters;

namespace Welbetor.IA.VerificationTool.Datatypes.Messages
{
    [DataContract]
    [KnownType(typeof(VerificationToolParameter))]
    public class LoadFromDatasetResponseMessage : VerificationToolResponseMessage
    {
        [DataMember]
        public List<VerificationToolParameter> ParameterDatas
        {
            set;
            get;
        }

        [DataMember]
        public bool IsSucceed
        {
            set;
            get;
        }
    }
}
