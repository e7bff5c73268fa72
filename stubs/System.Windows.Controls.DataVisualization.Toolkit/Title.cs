// Stand-in for System.Windows.Controls.DataVisualization.Title (WPF Toolkit charting): the content control that shows
// a chart's or an axis's title.
namespace System.Windows.Controls.DataVisualization
{
    public class Title : ContentControl
    {
    }
}
