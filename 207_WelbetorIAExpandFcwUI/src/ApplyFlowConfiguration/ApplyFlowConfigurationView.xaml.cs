namespace Welbetor.IA.ExpandFcw.UI.ApplyFlowConfiguration
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ApplyFlowConfigurationView.xaml
    /// </summary>
    public partial class ApplyFlowConfigurationView : UserControl
    {


    }
}
