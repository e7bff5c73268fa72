using System.Windows.Controls;

namespace Welbetor.IA.Dtm.SELVATRA.Maintenance.UI.HART.Views
{
    /// <summary>
    /// Sensor prognosis screen (HartSensorPrognosisViewModel): device information, the prognosis settings (execution, select, type, period, level, alarm time) and the prognosis result.
    /// </summary>
    public partial class SensorPrognosisView : UserControl
    {
        public SensorPrognosisView()
        {
            InitializeComponent();
        }
    }
}
