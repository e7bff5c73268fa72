/*
 * Supplies the Service1 view and view model to the shared UserControlAgent base. Each is created
 * on first access and then kept, so the base CreateControl binds and returns the same pair every
 * time.
 */
using System.Windows.Controls;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.EJX910.Service.UI.ViewModel;
using Welbetor.IA.EJX910.Service.UI.Views;

namespace Welbetor.IA.EJX910.Service.UI
{
    /// <summary>
    /// User Control Agent for the Service1 (diagnosis information) screen.
    /// </summary>
    public class Service1UserControlAgent : UserControlAgent
    {
        private UserControl view;
        private ServiceViewModel viewModel;

        public Service1UserControlAgent(IUIDataAccessAgent uiDataAccessAgent, IUIFunction uiFunction)
            : base(uiDataAccessAgent, uiFunction)
        {
        }

        public override UserControl View
        {
            get { return this.view ?? (this.view = new Service1View()); }
        }

        public override ServiceViewModel ViewModel
        {
            // Initialize is called on this object by CreateControl only while the view has no
            // DataContext.
            get { return this.viewModel ?? (this.viewModel = new Service1ViewModel()); }
        }
    }
}
