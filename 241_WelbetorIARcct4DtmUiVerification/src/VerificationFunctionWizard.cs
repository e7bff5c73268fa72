/*
 * Wraps a navigation Wizard around a page provider. Initialize passes the context to the provider
 * when it is a BaseVerificationWizard, then starts the wizard with a null argument.
 */
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.Rcct4.Dtm.Ui.Verification2
{
    public class VerificationFunctionWizard
    {
        public Wizard Wizard { get; private set; }

        IWizardPageProvider pageProvider;
        public VerificationFunctionWizard(IWizardPageProvider pageProvider)
        {
            this.pageProvider = pageProvider;
            Wizard = new Wizard(pageProvider);
        }

        /// <summary>
        /// The context is handed over before StartWizard runs; providers of any other type start
        /// without it.
        /// </summary>
        public void Initialize(VerificationFunctionContext context)
        {
            // init the wizard 
            if (pageProvider is BaseVerificationWizard)
            {
                (pageProvider as BaseVerificationWizard).Initialize(context);
            }

            Wizard.StartWizard(null);
        }
    }
}
