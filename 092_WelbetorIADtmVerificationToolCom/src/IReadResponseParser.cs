/*
 * Turns one read DataValue into another DataValue.
 */
using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.Dtm.VerificationTool.Common
{
    public interface IReadResponseParser
    {
        DataValue Parse(DataValue value);
    }
}
