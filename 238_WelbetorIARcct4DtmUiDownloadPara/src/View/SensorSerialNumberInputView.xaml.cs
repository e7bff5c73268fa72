/*
 * Code-behind for the sensor serial number input control, which only loads its XAML-defined
 * content.
 */
namespace Welbetor.IA.Rcct4.Dtm.Ui.DownloadParameters.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SensorSerialNumberInputView.xaml
    /// </summary>
    public partial class SensorSerialNumberInputView : UserControl
    {
        public SensorSerialNumberInputView()
        {
            // Builds the control's content from its XAML.
            this.InitializeComponent();
        }
    }
}
