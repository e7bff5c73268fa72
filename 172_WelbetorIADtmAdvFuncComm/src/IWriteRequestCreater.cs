/*
 * Contract for turning a DataValue into the value to be written.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm
{
    public interface IWriteRequestCreater
    {
        DataValue Create(DataValue value);
    }
}
