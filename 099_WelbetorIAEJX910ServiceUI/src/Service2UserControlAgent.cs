using System.Windows.Controls;
using Welbetor.IA.Dtm.AdvanceFunction.UI;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.EJX910.Service.UI.ViewModel;
using Welbetor.IA.EJX910.Service.UI.Views;

namespace Welbetor.IA.EJX910.Service.UI
{
    /// <summary>
    /// User Control Agent For Service UI.
    /// </summary>
    public class Service2UserControlAgent : UserControlAgent
    {
        /// <summary>
        /// Stays null until View is first read.
        /// </summary>
        protected UserControl view;
        protected ServiceViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="Service2UserControlAgent"/> class.
        /// </summary>
        /// <param name="uiDataAccessAgent">The interface of ui adapter</param>
        /// <param name="uiFunction">The function interface of Contorl UI</param>
        public Service2UserControlAgent(IUIDataAccessAgent uiDataAccessAgent, IUIFunction uiFunction)
            : base(uiDataAccessAgent, uiFunction)
        {
        }

        /// <summary>
        /// Gets _ User Control View
        /// </summary>
        public override UserControl View
        {
            get
            {
                // The view is created on the first read and cached, so every later read returns
                // the same instance for the life of this agent.
                return this.view ?? (this.view = new Service2View());
            }
        }

        /// <summary>
        /// Gets _ View Model
        /// </summary>
        public override ServiceViewModel ViewModel
        {
            get
            {
                // Created lazily on the first read; the override returns the base ServiceViewModel
                // type while storing a Service2ViewModel instance.
                return this.viewModel ?? (this.viewModel = new Service2ViewModel());
            }
        }
    }
}
