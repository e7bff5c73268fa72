/*
 * Describes a failed parameter access by pairing a DataAccessError with a string error code; it is
 * marked for both binary and data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Welbetor.IA.Device.AdvFunc.Datatypes.Parameters
{
    [Serializable]
    [DataContract()]
    [KnownType(typeof(DataAccessError))]
    public class ParameterAccessError
    {
        [DataMember]
        public DataAccessError Error { get; set; }
        
        [DataMember]
        public string ErrorCode { get; set; }
    }
}
