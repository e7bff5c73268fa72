// Stand-in for System.Windows.Controls.DataVisualization.Charting.Chart (WPF Toolkit charting): the control that
// shows a set of series. Its template holds the chart area (an EdgePanel named "ChartArea").
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Markup;

namespace System.Windows.Controls.DataVisualization.Charting
{
    [ContentProperty("Series")]
    public class Chart : Control
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Chart), new PropertyMetadata(null));

        public static readonly DependencyProperty ChartAreaStyleProperty =
            DependencyProperty.Register("ChartAreaStyle", typeof(Style), typeof(Chart), new PropertyMetadata(null));

        public static readonly DependencyProperty PlotAreaStyleProperty =
            DependencyProperty.Register("PlotAreaStyle", typeof(Style), typeof(Chart), new PropertyMetadata(null));

        private readonly ObservableCollection<ISeries> series = new ObservableCollection<ISeries>();
        private readonly ObservableCollection<IAxis> axes = new ObservableCollection<IAxis>();

        public Chart()
        {
            series.CollectionChanged += OnSeriesChanged;
        }

        /// <summary>The series the chart shows.</summary>
        public Collection<ISeries> Series
        {
            get { return series; }
        }

        /// <summary>The axes of the chart; series without axes of their own use the first of each orientation.</summary>
        public Collection<IAxis> Axes
        {
            get { return axes; }
        }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>Style of the chart area.</summary>
        public Style ChartAreaStyle
        {
            get { return (Style)GetValue(ChartAreaStyleProperty); }
            set { SetValue(ChartAreaStyleProperty, value); }
        }

        /// <summary>Style of the plot area.</summary>
        public Style PlotAreaStyle
        {
            get { return (Style)GetValue(PlotAreaStyleProperty); }
            set { SetValue(PlotAreaStyleProperty, value); }
        }

        private void OnSeriesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (ISeries s in e.OldItems) s.SeriesHost = null;
            if (e.NewItems != null)
                foreach (ISeries s in e.NewItems) s.SeriesHost = this;
        }
    }
}
