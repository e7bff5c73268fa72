/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout; all content and
 * bindings come from that markup.
 */
using System.Windows.Controls;
using System.Windows;
using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;
using Welbetor.RCCT.Common;


namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// Accesses the Advanced View
    /// </summary>
    public partial class AdvancedView : UserControl
    {
        public AdvancedView()
        {
            InitializeComponent();

        }
    }
}
