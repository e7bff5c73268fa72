/*
 * Code-behind for a user control; its constructor only builds the content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.Fcw.UI.ViewClassic
{
    public partial class BasicModeSetupView : UserControl
    {
        public BasicModeSetupView()
        {
            this.InitializeComponent();
        }
    }
}
