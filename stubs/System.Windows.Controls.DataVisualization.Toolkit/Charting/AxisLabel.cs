// Stand-in for System.Windows.Controls.DataVisualization.Charting.AxisLabel (WPF Toolkit charting): the control of one
// axis label; its DataContext is the value of the tick it labels, shown through StringFormat.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public class AxisLabel : Control
    {
        public static readonly DependencyProperty StringFormatProperty =
            DependencyProperty.Register("StringFormat", typeof(string), typeof(AxisLabel), new PropertyMetadata(null));

        public string StringFormat
        {
            get { return (string)GetValue(StringFormatProperty); }
            set { SetValue(StringFormatProperty, value); }
        }
    }
}
