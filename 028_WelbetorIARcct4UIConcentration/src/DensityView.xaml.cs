using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration
{
    /// <summary>
    /// DensityView user control class
    /// </summary>
    public partial class DensityView : UserControl
    {
        /// <summary>
        /// Creates a new instance of class
        /// </summary>
        public DensityView()
        {
            // InitializeComponent loads DensityView.xaml and assigns cboDensityUnit; the combo box
            // is null before it runs.
            InitializeComponent();
        }
    }
}
