/*
 * Code-behind for a WPF user control that only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// Accesses to AdvancedOutputView
    /// </summary>
    public partial class AdvancedOutputView : UserControl
    {
        public AdvancedOutputView()
        {
            InitializeComponent();
        }
    }
}
