/*
 * Abstract hook that BeginCloseOperation calls to exit once the function is idle.
 */
namespace Welbetor.IA.Device.AdvFunc.UI.Model
{
    public abstract class ExitOperation
    {
        public abstract void DoExit();
    }
}
