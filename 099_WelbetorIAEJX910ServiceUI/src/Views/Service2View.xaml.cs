/*
 * Code-behind of the Service2 screen; it only loads the XAML.
 */
using System.Windows.Controls;

namespace Welbetor.IA.EJX910.Service.UI.Views
{
    public partial class Service2View : UserControl
    {
        public Service2View()
        {
            InitializeComponent();
        }
    }
}
