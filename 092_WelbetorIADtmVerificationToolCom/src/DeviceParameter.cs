/*
 * Holds a device parameter's ID, set at construction, and a settable DataValue.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.Common
{
    public class DeviceParameter
    {
        public string ID { get; set; }

        public DataValue Value { get; set; }

        public DeviceParameter(string id)
        {
            this.ID = id;
        }
    }
}
