namespace Welbetor.IA.Dtm.VerificationTool.UI.AXG.HART.Views
{
    using System.Windows.Controls;

    /// <summary>
    /// SelectFlowSensorTypeView
    /// </summary>
    public partial class SelectFlowSensorTypeView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectFlowSensorTypeView" /> class.
        /// </summary>
        public SelectFlowSensorTypeView()
        {
            // Loads the XAML markup; named elements and bindings exist only after this call.
            this.InitializeComponent();
        }
    }
}
