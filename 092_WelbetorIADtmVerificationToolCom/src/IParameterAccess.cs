/*
 * Reads or writes one parameter by ID, returning a result object per call.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.Common
{
    public interface IParameterAccess
    {
        ReadResult Read(string id);

        WriteResult Write(string id, DataValue value);
    }
}
