/*
 * Top-level view model: at construction it wraps the page provider in a Wizard. Initialize then
 * passes the function context to the provider when the provider is a VerificationWizardBase, and
 * after that starts the wizard.
 */
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.VerificationTool.UI;
using Welbetor.IA.WPF.Toolkit.Navigation;
using Welbetor.IA.WPF.Toolkit.MVVM;
using FunctionContext = Welbetor.IA.Device.AdvFunc.UI.FunctionContext;

namespace Welbetor.IA.Dtm.VerificationTool.UI.CA.HART.ViewModel
{
    /// <summary>
    /// The main View Model of verification tool
    /// </summary>
    public class VerificationFunctionViewModel : DataErrorInfoObject, Welbetor.IA.Device.AdvFunc.UI.IUserControlViewModel
    {
        IWizardPageProvider pageProvider;
        public Wizard Wizard { get; private set; }

        public VerificationFunctionViewModel(IWizardPageProvider pageProvider)
        {
            this.pageProvider = pageProvider;
            Wizard = new Wizard(pageProvider);
        }

        /// <summary>   Initializes the given context. </summary>
        ///
        /// <param name="context">  The context. </param>
        public void Initialize(FunctionContext context)
        {
            // The as-cast yields null when the context is not a VerificationFunctionContext, and
            // that null is passed on unchanged.
            if (this.pageProvider is VerificationWizardBase)
            {
                (this.pageProvider as VerificationWizardBase).Initialize(context as VerificationFunctionContext);
            }

            // Started only after the provider has received the context.
            Wizard.StartWizard(null);
        }
    }

}
