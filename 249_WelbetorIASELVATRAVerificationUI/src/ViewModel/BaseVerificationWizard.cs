/*
 * Base for page providers that need the shared verification context; Initialize stores it for
 * derived wizards to use.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.SELVATRA.Verification.UI.ViewModel
{
    public class BaseVerificationWizard
    {
        public VerificationFunctionContext Context { get; private set; }
        public virtual void Initialize(VerificationFunctionContext context)
        {
            this.Context = context;
        }
    }
}
