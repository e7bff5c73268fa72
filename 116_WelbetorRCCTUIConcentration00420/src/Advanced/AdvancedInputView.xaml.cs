/*
 * Code-behind for a WPF user control whose content is defined in its XAML; it holds no logic of
 * its own.
 */
using System.Windows.Controls;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204;
using Welbetor.RCCT.UI.Concentration_004204.Properties;
using Welbetor.RCCT.UI.Concentration_004204.ConcentrationModel;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// provide access to Advanced Input 
    /// </summary>
    public partial class AdvancedInputView : UserControl
    {
        public AdvancedInputView()
        {
            // Builds the visual tree declared in the XAML.
            InitializeComponent();
        }
    }
}
