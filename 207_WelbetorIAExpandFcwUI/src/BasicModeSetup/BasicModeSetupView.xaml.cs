namespace Welbetor.IA.ExpandFcw.UI.BasicModeSetup
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BasicModeSetupView.xaml
    /// </summary>
    public partial class BasicModeSetupView : UserControl
    {
    }
}
