/*
 * View model that gives the view the agent's control, creating it only when View is first read.
 */
namespace Welbetor.IA.Dtm.EJX910.Service.UI
{
    using System.Windows.Controls;
    using Welbetor.IA.EJX910.Service.UI;
    using Welbetor.IA.WPF.Toolkit.MVVM;

    public class ServiceFunctionViewModel : ObservableObject
    {
        private UserControlAgent userControlAgent;
        private UserControl view;
        public ServiceFunctionViewModel(UserControlAgent userControlAgent)
        {
            this.userControlAgent = userControlAgent;
        }
        public UserControl View
        {
            get
            {
                if (this.view == null)
                {
                    // If CreateControl returns something that is not a UserControl, the cast gives
                    // null and the next read asks the agent again.
                    this.view = userControlAgent.CreateControl() as UserControl;
                }

                return this.view;
            }

            set
            {
                this.view = value;
            }
        }
    }
}
