using System.Windows.Controls;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Views
{
    /// <summary>
    /// Frequency analyzer screen (HartFrequencyAnalyzerViewModel): device information, latch switch and execute, signal level, noise ratio, the signal strength per sub band, the maximum and noise bands and the sensor data.
    /// </summary>
    public partial class FrequencyAnalyzerView : UserControl
    {
        public FrequencyAnalyzerView()
        {
            InitializeComponent();
        }
    }
}
