/*
 * Base for HART commands, which are sent as write requests.
 */
namespace Welbetor.IA.Service.BL.Hart
{
    public abstract class HartReadCommand : ReadCommand
    {
        public HartReadCommand(string symbolId) : base(symbolId)
        {
        }
    }
}
