using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;

namespace Welbetor.IA.VerificationTool.UI.Model
{
    /// <summary>
    /// Type codes stored with a rollback parameter (VerificationToolRollbackParameter.ValueType);
    /// each takes the code of the matching Datatype.
    /// </summary>
    public enum VariableDataTypes
    {
        Binary = (int)Datatype.BinaryByteArray,
        Float = (int)Datatype.Float,
        FloatingPoint2 = (int)Datatype.Double,
        Short = (int)Datatype.Int
    }
}
