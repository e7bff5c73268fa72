/*
 * Contract for turning a value that was read into another DataValue.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm
{
    public interface IReadResponseParser
    {
        DataValue Parse(DataValue value);
    }
}
