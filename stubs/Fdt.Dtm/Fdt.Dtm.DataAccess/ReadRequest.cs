// Stand-in for the FDT 2 standard library type Fdt.Dtm.DataAccess.ReadRequest: a request to read one accessible data item by its id.
using System.Runtime.Serialization;

namespace Fdt.Dtm.DataAccess
{
    [DataContract]
    public class ReadRequest
    {
        public ReadRequest()
        {
        }

        public ReadRequest(IdReference id)
        {
            Id = id;
        }

        [DataMember]
        public IdReference Id { get; set; }
    }
}
