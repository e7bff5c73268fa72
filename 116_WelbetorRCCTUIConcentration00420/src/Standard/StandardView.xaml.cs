/*
 * WPF user control code-behind; its constructor only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    public partial class StandardView : UserControl
    {
        /// <summary>
        /// Construct
        /// </summary>
        public StandardView()
        {
            InitializeComponent();
        }
    }
}
