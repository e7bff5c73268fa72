/*
 * Device status communication model whose only step when it is constructed sets
 * IsAssignedDeviceVariables to true on top of the behaviour it inherits.
 */
using Welbetor.Dtm.QualeNor;

namespace Welbetor.Dtm.QualeNor._372101
{
    public class DeviceStatusCommunicationDataModel372101 : DeviceStatusCommunicationDataModel
    {
        public DeviceStatusCommunicationDataModel372101(DeviceStatusDataModel deviceDataModel)
        {
            IsAssignedDeviceVariables = true;
        }

    }
}
