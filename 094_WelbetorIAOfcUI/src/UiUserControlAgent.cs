/*
 * Builds one flow coefficient view model from the two injected services and hands it to WPF views
 * on request. The constructor creates the view model. LoadFunctionProvider returns that view
 * model's function provider. CreateControl makes a new view, calls ProcessActions on the provider,
 * initializes the view model with the view's dispatcher and binds the two. Each CreateControl call
 * makes a fresh view but reuses the same view model.
 */
namespace Welbetor.IA.Ofc.UI
{
    using System;
    using Welbetor.IA.Ofc.Interfaces;
    using Welbetor.IA.Ofc.UI.ViewModels;
    using Welbetor.IA.Ofc.UI.Views;

    /// <summary>
    /// UiUserControlAgent
    /// </summary>
    public class UiUserControlAgent : IUiUserControlAgent
    {
        /// <summary>
        /// flowCoefficient Control
        /// </summary>
        private System.Windows.Controls.UserControl flowCoefficient;
        /// <summary>
        /// flowCoefficientVM 
        /// </summary>
        private FlowCoefficientViewModel flowCoefficientVM;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="uiDataAccessProxyAgent">uiDataAccessProxyAgent</param>
        /// <param name="ofcUiFunction">ofcUiFunction</param>
        /// <exception cref="ArgumentNullException">uiDataAccessProxyAgent is null</exception>
        /// <exception cref="ArgumentNullException">ofcUiFunction is null</exception>
        public UiUserControlAgent(IUiDataAccessProxyAgent uiDataAccessProxyAgent, IOfcUiFunction ofcUiFunction)
        {
            // Both arguments are checked before the view model is built, so a null never reaches
            // its constructor.
            if (null == uiDataAccessProxyAgent)
            {
                throw new ArgumentNullException("uiDataAccessProxyAgent");
            }

            if (null == ofcUiFunction)
            {
                throw new ArgumentNullException("ofcUiFunction");
            }

            // Created once here and shared by every later call to both public methods.
            this.flowCoefficientVM = new FlowCoefficientViewModel(uiDataAccessProxyAgent, ofcUiFunction);
        }

        /// <summary>
        /// Load FunctionProvider
        /// </summary>
        /// <returns>return function provider</returns>
        public IFunctionProvider LoadFunctionProvider()
        {
            return flowCoefficientVM.FunctionProvider;
        }

        /// <summary>
        /// Create User Control
        /// </summary>
        /// <returns>User Control</returns>
        public object CreateControl()
        {
            this.flowCoefficient = new FlowCoefficientView();
            this.flowCoefficientVM.FunctionProvider.ProcessActions();
            // The view must already exist, because Initialize receives that view's Dispatcher.
            this.flowCoefficientVM.Initialize(this.flowCoefficient.Dispatcher);
            // DataContext is assigned only after Initialize, so the view binds to an already
            // initialized view model.
            this.flowCoefficient.DataContext = this.flowCoefficientVM;
            return this.flowCoefficient;
        }
    }
}
