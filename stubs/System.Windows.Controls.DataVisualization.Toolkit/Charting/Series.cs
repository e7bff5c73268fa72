// Stand-in for System.Windows.Controls.DataVisualization.Charting.Series (WPF Toolkit charting): base of the series,
// a control with a title shown in the chart's legend.
namespace System.Windows.Controls.DataVisualization.Charting
{
    public abstract class Series : Control, ISeries
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Series), new PropertyMetadata(null));

        /// <summary>The series' title (legend text).</summary>
        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>The chart that shows the series.</summary>
        public Chart SeriesHost { get; set; }
    }
}
