using Welbetor.IA.Dtm.AdvanceFunction.DataTypes;
namespace Welbetor.IA.Dtm.SELVATRA.AdvFunc.BL.HART.Commands
{
    /// <summary>
    /// Writes the stored value alone, with no parameter id in front, in HART byte order (the
    /// stored BitConverter bytes reversed), as WriteWithoutRequestCommand does; any reply from the
    /// device counts as done.
    /// </summary>
    public class JustWriteCommand : WriteWithoutRequestCommand
    {
        public JustWriteCommand(string symbolId)
            : base(symbolId)
        {
        }

        public override bool ParseResponseData(DataValue value)
        {
            return value != null;
        }
    }
}
