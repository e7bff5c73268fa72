/*
 * Keeps the context passed to Initialize; its setter is private, so any override must call the
 * base Initialize to set it.
 */
namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    public class BaseServiceWizard
    {
        public ServiceFunctionContext Context
        {
            get;
            private set;
        }

        public virtual void Initialize(ServiceFunctionContext context)
        {
            Context = context;
        }
    }
}
