/*
 * Code-behind for a user control whose constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic
{
    public partial class ApplyFlowConfigurationView : UserControl
    {
        public ApplyFlowConfigurationView()
        {
            InitializeComponent();
        }
    }
}
