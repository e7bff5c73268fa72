/*
 * Header control whose code-behind only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    public partial class CustomHeader : UserControl
    {
        public CustomHeader()
        {
            InitializeComponent();
        }
    }
}
