/*
 * Pairs a parameter ID, given at construction, with a data value that stays null until set.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm
{
    public class DeviceParameter
    {
        public string ID { get; set; }
        public DataValue Value { get; set; }

        public DeviceParameter(string id)
        {
            ID = id;
        }

    }
}
