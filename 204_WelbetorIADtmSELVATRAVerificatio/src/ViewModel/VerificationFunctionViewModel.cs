/*
 * Runs the verification function as a wizard. The constructor wraps the injected page provider in
 * a Wizard, and Initialize first passes the function context to the provider when it is a
 * BaseVerificationWizard, then starts the wizard.
 */
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.SELVATRA.Verification.UI;
using Welbetor.IA.SELVATRA.Verification.UI.ViewModel;

namespace Welbetor.IA.Dtm.SELVATRA.Verification.UI.HART.ViewModel
{
    public class VerificationFunctionViewModel : DataErrorInfoObject, IUserControlViewModel
    {
        public Wizard Wizard { get; private set; }
        private IWizardPageProvider pageProvider;

        public VerificationFunctionViewModel(IWizardPageProvider pageProvider)
        {
            this.pageProvider = pageProvider;
            this.Wizard = new Wizard(this.pageProvider);
        }

        public void Initialize(FunctionContext context)
        {
            // The "as" cast yields null when the context is not a VerificationFunctionContext, so
            // the provider then gets null instead of an exception.
            if (this.pageProvider is BaseVerificationWizard)
            {
                ((BaseVerificationWizard)this.pageProvider).Initialize(context as VerificationFunctionContext);
            }
            Wizard.StartWizard(null);
        }
    }
}
