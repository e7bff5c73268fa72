/*
 * Hosts the service wizard as a user control view model. It builds a Wizard over the given page
 * provider. On Initialize it hands the function context to the provider when the provider is a
 * BaseServiceWizard, and then starts the wizard.
 */
using Welbetor.IA.Device.AdvFunc.UI;
using Welbetor.IA.WPF.Toolkit.MVVM;
using Welbetor.IA.WPF.Toolkit.MVVM.Commands;
using Welbetor.IA.WPF.Toolkit.Navigation;

namespace Welbetor.IA.DPharpTI.Service.UI.ViewModel
{
    /// <summary>
    /// ServiceWizardのViewModel
    /// </summary>
    public class ServiceWizardViewModel : DataErrorInfoObject, IUserControlViewModel
    {
        /// <summary>
        /// ウィザード
        /// </summary>
        public Wizard Wizard { get; private set; }
        private IWizardPageProvider pageProvider;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pageProvider">ページプロバイダー</param>
        public ServiceWizardViewModel(IWizardPageProvider pageProvider)
        {
            this.pageProvider = pageProvider;
            this.Wizard = new Wizard(pageProvider);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="context"></param>
        public void Initialize(FunctionContext context)
        {
            if (pageProvider is BaseServiceWizard)
            {
                (pageProvider as BaseServiceWizard).Initialize(context as ServiceFunctionContext);
            }
            // The wizard must start after the context is set, because starting creates pages and
            // CreatePage passes the provider's Context to each page's Initialize.
            this.Wizard.StartWizard(null);
        }
    }
}
