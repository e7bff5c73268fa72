// Stands in for the old frame's module host: what it tells a module about its device description, above all the
// folder of the module's configuration files.
namespace ModuleHost
{
    using SDKTYPELIBLib;

    public class DDInformation : ISDKDDInformation
    {
        public DDInformation(string dataPath, int deviceID)
        {
            DataPath = dataPath;
            DeviceID = deviceID;
        }

        public string DataPath { get; private set; }

        public int DeviceID { get; private set; }
    }
}
