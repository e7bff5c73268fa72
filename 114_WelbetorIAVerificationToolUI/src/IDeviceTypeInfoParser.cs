using Welbetor.IA.Device.AdvFunc.Datatypes;
using Welbetor.IA.VerificationTool.Datatypes;
using Welbetor.IA.Device.AdvFunc.UI;

// Supply source code of endpopoint, implemented device UI.
// In order to avoid the subsystem dll dependency, get each value from the interface information.

namespace Welbetor.IA.VerificationTool.UI
{
    /// <summary>
    /// Reads device details from the device's configuration screen, so callers do not have to
    /// reference the subsystem assemblies directly.
    /// </summary>
    public interface IDeviceTypeInfoParser
    {
        /// <summary>
        /// Returns the details that IMatchDevice.IsMatchDevice takes when deciding whether the
        /// device is supported.
        /// </summary>
        DeviceInfo GetDeviceInfoFromDTMUI();
    }
}
