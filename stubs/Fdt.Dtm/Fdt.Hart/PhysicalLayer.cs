// Stand-in for the FDT 2 standard library type Fdt.Hart.PhysicalLayer: the physical layer a HART device communicates over.
using System.Runtime.Serialization;

namespace Fdt.Hart
{
    [DataContract]
    public class PhysicalLayer
    {
        public enum PhysicalLayerType
        {
            Fsk
        }

        public PhysicalLayer(PhysicalLayerType type)
        {
            Type = type;
        }

        [DataMember]
        public PhysicalLayerType Type { get; set; }
    }
}
