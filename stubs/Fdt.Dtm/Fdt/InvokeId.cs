// Stand-in for the FDT 2 standard library type Fdt.InvokeId: names one running invocation of a DTM user interface.
using System;
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class InvokeId
    {
        public InvokeId(Guid id)
        {
            Id = id;
        }

        [DataMember]
        public Guid Id { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as InvokeId;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
