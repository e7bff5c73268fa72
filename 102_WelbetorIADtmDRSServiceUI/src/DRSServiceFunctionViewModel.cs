/*
 * Supplies the data context for the function view: it keeps the agent handed to the constructor
 * and builds the displayed UserControl from that agent the first time View is read.
 */
using System.Windows;
using System.Windows.Controls;
using WPF.MVVM.Componets;
using Welbetor.IA.Dtm.AdvanceFunction.UI.Interface;

namespace Welbetor.IA.Dtm.DRS.Service.UI
{
    public class DRSServiceFunctionViewModel : ObservableObject
    {
        IUserControlAgent userControlAgent;
        public UserControl View
        {
            get
            {
                // The control is created once and cached; if CreateControl returns something other
                // than a UserControl, the as-cast yields null and the next read tries again.
                if (view == null)
                {
                    view = userControlAgent.CreateControl() as UserControl;
                }
                return view;
            }
            set
            {
                view = value;
            }
        }
        UserControl view;

        public DRSServiceFunctionViewModel(IUserControlAgent userControlAgent)
        {
            this.userControlAgent = userControlAgent;
        }
    }
}
