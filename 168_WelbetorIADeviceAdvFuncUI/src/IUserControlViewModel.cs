/*
 * View models implementing this receive the shared FunctionContext through Initialize.
 */
namespace Welbetor.IA.Device.AdvFunc.UI
{
    public interface IUserControlViewModel
    {
        void Initialize(FunctionContext context);
    }
}
