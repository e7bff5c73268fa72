namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.ViewModel
{
    using Welbetor.IA.Device.AdvFunc.UI;
    using Welbetor.IA.VerificationTool.UI;
    using Welbetor.IA.WPF.Toolkit.MVVM;
    using Welbetor.IA.WPF.Toolkit.Navigation;
    using FunctionContext = Welbetor.IA.Device.AdvFunc.UI.FunctionContext;

    /// <summary>
    /// Class VerificationFunctionViewModel
    /// </summary>
    public class VerificationFunctionViewModel : DataErrorInfoObject, IUserControlViewModel
    {
        /// <summary>
        /// Kept so Initialize can hand the context to the same provider the wizard was built with.
        /// </summary>
        private IWizardPageProvider pageProvider;

        /// <summary>
        /// Gets the wizard for navigating the pages
        /// </summary>
        /// <value>
        /// The wizard.
        /// </value>
        public Wizard Wizard { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VerificationFunctionViewModel" /> class.
        /// </summary>
        /// <param name="pageProvider">The page provider.</param>
        public VerificationFunctionViewModel(IWizardPageProvider pageProvider)
        {
            this.pageProvider = pageProvider;
            // Wizard and provider share one instance, so context given to the provider later
            // reaches the wizard's pages.
            this.Wizard = new Wizard(pageProvider);
        }

        #region IUserControlViewModel Members

        /// <summary>
        /// Initializes the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public void Initialize(FunctionContext context)
        {
            // Initialize the page provider with the context values
            if ((pageProvider as VerificationWizardBase) != null)
            {
                (pageProvider as VerificationWizardBase).Initialize(context as VerificationFunctionContext);
            }

            // Runs after the provider has had the chance to take the context, so the first page
            // sees initialized values. If the provider is not a VerificationWizardBase, or the
            // context is not a VerificationFunctionContext, the wizard still starts.
            this.Wizard.StartWizard(null);
        }

        #endregion
    }
}
