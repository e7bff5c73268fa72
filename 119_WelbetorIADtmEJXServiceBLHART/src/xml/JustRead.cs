/*
 * Maps a JustRead element to a JustReadCommand, using ExecuteCommand as its symbol id.
 */
using Welbetor.IA.Dtm.AdvFunc.Comm;
using Welbetor.IA.Dtm.Device.AdvFunc.DA.HART.Commands;

namespace Welbetor.IA.Dtm.EJX.Service.BL.HART.xml
{
    public class JustRead: Command
    {
        public override ReadCommand CreateCommand()
        {
            return new JustReadCommand(ExecuteCommand);
        }
    }
}
