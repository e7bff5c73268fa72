using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration
{
    /// <summary>
    /// AdvancedConcentrationView user control class
    /// </summary>
    public partial class AdvancedConcentrationView : UserControl
    {
        /// <summary>
        /// Creates a new instance
        /// </summary>
        public AdvancedConcentrationView()
        {
            // cboConcUnit is created from the XAML here and stays null until this call has run.
            InitializeComponent();
        }
    }
}
