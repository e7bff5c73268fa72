/*
 * Code-behind of the Service1 screen; it only loads the XAML.
 */
using System.Windows.Controls;

namespace Welbetor.IA.EJX910.Service.UI.Views
{
    public partial class Service1View : UserControl
    {
        public Service1View()
        {
            InitializeComponent();
        }
    }
}
