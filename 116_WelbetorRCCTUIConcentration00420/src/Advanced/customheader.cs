/*
 * A WPF user control whose whole layout comes from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    public partial class CustomHeader : System.Windows.Controls.UserControl
    {
        public CustomHeader()
        {
            // Loads the XAML-defined content; without this call the control stays empty.
            InitializeComponent();
        }
    }
}
