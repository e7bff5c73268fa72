/*
 * Maps a SymbolRead element to a SymbolReadCommand, using ExecuteCommand as its symbol id.
 */
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.AdvFunc.Comm.Hart;

namespace Welbetor.IA.Dtm.EJX.Service.BL.HART.xml
{
    public class SymbolRead : Command
    {
        public override ReadCommand CreateCommand()
        {
            return new SymbolReadCommand(ExecuteCommand);
        }
    }
}
