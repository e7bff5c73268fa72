// Stand-in for the FDT 2 standard library type Fdt.BusCategory: a protocol (by its id) and the way it is used.
using System;

namespace Fdt
{
    public class BusCategory
    {
        public enum CategoryType
        {
            Primary,
            WiredTechnology
        }

        public BusCategory(Guid protocolId, CategoryType communicationType)
        {
            ProtocolId = protocolId;
            CommunicationType = communicationType;
        }

        public Guid ProtocolId { get; set; }

        public CategoryType CommunicationType { get; set; }
    }
}
