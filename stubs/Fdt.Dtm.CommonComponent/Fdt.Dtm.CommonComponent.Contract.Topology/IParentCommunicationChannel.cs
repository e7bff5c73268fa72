// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Topology.IParentCommunicationChannel: the communication channel of the parent DTM that this DTM talks to its device through.
namespace Fdt.Dtm.CommonComponent.Contract.Topology
{
    public interface IParentCommunicationChannel
    {
        bool UseSequentialCommunication { get; set; }

        IParentCommunication Communication { get; }
    }
}
