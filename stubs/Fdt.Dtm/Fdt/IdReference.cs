// Stand-in for the FDT 2 standard library type Fdt.IdReference: a reference to an item (signal, network data, parameter) by its id.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class IdReference
    {
        public IdReference()
        {
        }

        public IdReference(string id)
        {
            Id = id;
        }

        [DataMember]
        public string Id { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as IdReference;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id == null ? 0 : Id.GetHashCode();
        }

        public override string ToString()
        {
            return Id;
        }
    }
}
