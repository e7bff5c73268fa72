/*
 * Supplies the second-generation view and view model to the inherited agent by overriding two
 * properties, each creating its object on the first read and returning the stored one afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;
using Welbetor.IA.EJX910.Service.UI.Views;
using Welbetor.IA.EJX910.Service.UI.ViewModel;

namespace Welbetor.IA.EJX910.Service.UI
{
    public class Service2UserControlAgentGen2 : Service2UserControlAgent
    {
        public Service2UserControlAgentGen2(IUIDataAccessAgent uiDataAccessAgent, IUIFunction uiFunction)
            : base(uiDataAccessAgent, uiFunction)
        {
        }

        public override UserControl View
        {
            get
            {
                // A view already held in the inherited field is kept; a new one is built only when
                // the field is empty.
                if (this.view == null)
                {
                    this.view = new Service2ViewGen2();
                }
                return this.view;
            }
        }

        public override ServiceViewModel ViewModel
        {
            get
            {
                if (this.viewModel == null)
                {
                    this.viewModel = new Service2ViewModelGen2();
                }
                return this.viewModel;
            }
        }
    }
}
