/*
 * Contract for reading and writing one parameter value by its ID.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.AdvFunc.Comm
{
    public interface IParameterAccess
    {
        ReadResult Read(string id);

        WriteResult Write(string id, DataValue value);
    }
}
