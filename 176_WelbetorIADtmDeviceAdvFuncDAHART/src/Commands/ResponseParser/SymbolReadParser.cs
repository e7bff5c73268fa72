using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
using Welbetor.IA.Dtm.AdvFunc.Comm;

namespace Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands.ResponseParser
{
    /// <summary>
    /// For a parameter read by symbol: the value the device returned is the parameter value as it is.
    /// </summary>
    public class SymbolReadParser : IReadResponseParser
    {
        public DataValue Parse(DataValue value)
        {
            return value;
        }
    }
}
