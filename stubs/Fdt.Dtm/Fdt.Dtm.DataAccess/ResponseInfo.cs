// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.ResponseInfo: the answer to one read or write request: the value read or the error.
using System.Runtime.Serialization;

namespace Fdt.Dtm.DataAccess
{
    [DataContract]
    public class ResponseInfo
    {
        public ResponseInfo()
        {
        }

        public ResponseInfo(IdReference id, object value)
        {
            Id = id;
            Value = value;
        }

        [DataMember]
        public IdReference Id { get; set; }

        [DataMember]
        public object Value { get; set; }

        [DataMember]
        public DataAccessErrorInfo Error { get; set; }
    }
}
