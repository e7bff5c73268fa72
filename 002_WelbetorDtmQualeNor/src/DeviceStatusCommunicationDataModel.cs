/*
 * Holds a single flag that starts false and marks whether device variables have been assigned.
 */
namespace Welbetor.Dtm.QualeNor
{
    public class DeviceStatusCommunicationDataModel
    {
        public bool IsAssignedDeviceVariables { get; set; }

        public DeviceStatusCommunicationDataModel()
        {
            IsAssignedDeviceVariables = false;
        }
    }
}
