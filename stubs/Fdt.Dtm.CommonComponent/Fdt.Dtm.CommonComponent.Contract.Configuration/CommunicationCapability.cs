// Stand-in for the FDT 2 Common Components type Fdt.Dtm.CommonComponent.Contract.Configuration.CommunicationCapability: whether a device type talks to its device.
namespace Fdt.Dtm.CommonComponent.Contract.Configuration
{
    public enum CommunicationCapability
    {
        OnlineCommunication
    }
}
