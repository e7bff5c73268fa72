using Welbetor.IA.Device.AdvFunc.Datatypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Recognises whether a connected device is supported, using the details that
    /// IDeviceTypeInfoParser supplies.
    /// </summary>
    public interface IMatchDevice
    {
        /// <summary>
        /// Determines whether [is match device] [the specified dev information].
        /// </summary>
        /// <param name="devInfo">The dev information.</param>
        /// <returns><c>true</c> if [is match device] [the specified dev information], <c>false</c> otherwise.</returns>
        bool IsMatchDevice(DeviceInfo devInfo);
    }
}
