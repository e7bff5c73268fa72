/*
 * Code-behind for Service2ViewGen2; its constructor only loads the XAML.
 */
using System.Windows.Controls;

namespace Welbetor.IA.EJX910.Service.UI.Views
{
    public partial class Service2ViewGen2 : UserControl
    {
        public Service2ViewGen2()
        {
            InitializeComponent();
        }
    }
}
