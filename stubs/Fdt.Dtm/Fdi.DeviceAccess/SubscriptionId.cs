// Stand-in for the FDI device access type Fdi.DeviceAccess.SubscriptionId: names one subscription for value updates.
namespace Fdi.DeviceAccess
{
    public class SubscriptionId
    {
    }
}
