/*
 * Wraps a navigation Wizard around a page provider. Initialize first hands the context to the
 * provider, if it derives from BaseVerificationWizard, and only then starts the wizard, so pages
 * can read Context from the start.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification3
{
    public class VerificationFunctionWizard
    {
        public Wizard Wizard { get; private set; }

        private IWizardPageProvider pageProvider = null;

        public VerificationFunctionWizard(IWizardPageProvider pageProvider)
        {
            this.pageProvider = pageProvider;
            this.Wizard = new Wizard(pageProvider);
        }

        public void Initialize(VerificationFunctionContext context)
        {
            if (this.pageProvider is BaseVerificationWizard)
            {
                (this.pageProvider as BaseVerificationWizard).Initialize(context);
            }

            this.Wizard.StartWizard(null);
        }
    }
}
