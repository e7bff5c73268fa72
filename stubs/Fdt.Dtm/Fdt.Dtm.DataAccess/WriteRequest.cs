// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.WriteRequest: a request to write a value to one accessible data item.
using System.Runtime.Serialization;

namespace Fdt.Dtm.DataAccess
{
    [DataContract]
    public class WriteRequest
    {
        public WriteRequest()
        {
        }

        public WriteRequest(IdReference id, object value)
        {
            Id = id;
            Value = value;
        }

        [DataMember]
        public IdReference Id { get; set; }

        [DataMember]
        public object Value { get; set; }
    }
}
