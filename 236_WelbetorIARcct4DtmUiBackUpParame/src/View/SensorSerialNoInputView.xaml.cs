namespace Welbetor.IA.Rcct4.Dtm.Ui.BackUpParameters.View
{
    using System.Windows.Controls;
    using Welbetor.IA.Rcct.ResourceLibrary.Properties;

    /// <summary>
    /// Interaction logic for SensorSerialNoInputView
    /// </summary>
    public partial class SensorSerialNoInputView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SensorSerialNoInputView" /> class.
        /// </summary>
        public SensorSerialNoInputView()
        {
            this.InitializeComponent();
            // Focus is requested in the constructor, so typing can begin at once. Whether it takes
            // effect depends on when the control is shown.
            this.InputTextBox.Focus();
        }
    }
}
