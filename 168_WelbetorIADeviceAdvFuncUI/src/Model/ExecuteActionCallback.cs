/*
 * Callback shape for asynchronous steps: a success flag plus whether a communication error caused
 * the failure.
 */
namespace Welbetor.IA.Device.AdvFunc.UI.Model
{
    public delegate void ExecuteActionCallback(bool executeResult,ExecuteActionCallbackArgs args);

    public class ExecuteActionCallbackArgs
    {
        public bool HasCommunicatinError
        {
            get;
            set;
        }
    }
}
