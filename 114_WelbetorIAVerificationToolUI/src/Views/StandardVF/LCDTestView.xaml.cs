/*
 * Code-behind for the LCD test view. The constructor does nothing beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Welbetor.IA.VerificationTool.UI.Views.StandardVF
{
    /// <summary>
    /// Interaction logic for LCDTestView.xaml
    /// </summary>
    public partial class LCDTestView : UserControl
    {
        public LCDTestView()
        {
            InitializeComponent();
        }
    }
}
