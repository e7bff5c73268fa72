/*
 * Code-behind for the action user control; the constructor only loads its XAML content.
 */
using System.Windows.Controls;
namespace Welbetor.IA.Dtm.FlowNavigator.Ofc.FF
{
    public partial class ActionView : UserControl
    {
        public ActionView()
        {
            InitializeComponent();
        }
    }
}
