/*
 * Abstract pair for entering and leaving service mode, each reporting completion through an
 * ExecuteActionCallback.
 */
namespace Welbetor.IA.Device.AdvFunc.UI.Model
{
    public abstract class ServiceModeOperation
    {
        public abstract void EnterServiceMode(ExecuteActionCallback onEntered);

        public abstract void LeaveServiceMode(ExecuteActionCallback onLeft);
    }
}
