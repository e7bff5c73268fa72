using Welbetor.IA.AdvanceFunction.UI.DataTypes;
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.VerificationTool.Datatypes.Parameters
{
    /// <summary>
    /// Keys used to look up the device type, id and revision.
    /// </summary>
    public class VerificationToolDeviceInfo
    {
        /// <summary>
        /// Device type
        /// </summary>
        public const string DeviceType = "DeviceType";

        /// <summary>
        /// Device Id
        /// </summary>
        public const string DeviceID = "DeviceID";

        /// <summary>
        /// Device revision
        /// </summary>
        public const string DevRev = "DevRev";
    }
}
