using System.Windows;
using System.Windows.Controls;
using Welbetor.IA.Fcw.Datatypes.BasicModeSetup;

namespace Welbetor.IA.Fcw.UI.ViewClassic
{
    public partial class BasicModeSetupView : UserControl
    {
        public BasicModeSetupView()
        {
            // Assigns rbnGas, rbnLiquid and TempK1 from the XAML.
            this.InitializeComponent();
        }
    }
}
