using System.Windows.Controls;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Views
{
    /// <summary>
    /// Waveform monitor screen (HartWaveMonitorViewModel): device information, latch switch and execute, TLA, noise ratio, the latched waveform (TP2 and P) and the sensor data.
    /// </summary>
    public partial class WaveformMonitorView : UserControl
    {
        public WaveformMonitorView()
        {
            InitializeComponent();
        }
    }
}
