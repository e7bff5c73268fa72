using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Media;
using System.Windows.Media;

namespace Welbetor.Dtm.QualeNor.LoopTest
{
    public partial class BarChart : UserControl
    {
        // Create the bar value dependency property
        public static readonly DependencyProperty BarValueProperty = DependencyProperty.Register("BarValue", typeof(double), typeof(BarChart));

        // Public interface of the user control
        public double BarValue
        {
            get { return (double)GetValue(BarValueProperty); }
            set { SetValue(BarValueProperty, value); }
        }

        // Private data members
        private ChartStyleGridLines cs;
        private DataCollectionBar dc;
        private DataSeriesBar ds;

        public BarChart()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the whole chart for _value. The style, collection and series are all created
        /// again on every call.
        /// </summary>
        public void RefreshChart(double _value)
        {
            // Update the canvas size based on current size of the chart
            this.textCanvas.Width = this.chartGrid.ActualWidth;
            this.textCanvas.Height = this.chartGrid.ActualHeight;

            // Clear the chart
            this.chartCanvas.Children.Clear();

            // Clear the text from the canvas
            this.textCanvas.Children.RemoveRange(1, this.textCanvas.Children.Count - 1);

            // Add the horizontal bar chart
            AddHorizontalBarChart(_value);
        }

        /// <summary>
        /// Wired to chartGrid in the XAML. This redraws with a value of 0; the value last passed to
        /// RefreshChart is not kept.
        /// </summary>
        public void chartGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Update the canvas size based on current size of the chart
            this.textCanvas.Width = this.chartGrid.ActualWidth;
            this.textCanvas.Height = this.chartGrid.ActualHeight;

            // Clear the chart
            this.chartCanvas.Children.Clear();

            // Clear the text from the canvas
            this.textCanvas.Children.RemoveRange(1, this.textCanvas.Children.Count - 1);

            // Add the horizontal bar chart
            AddHorizontalBarChart(0);
        }

        private void AddHorizontalBarChart(double _value)
        {
            // Create the chart style
            cs = new ChartStyleGridLines();

            // Create the data collection
            dc = new DataCollectionBar();

            // Create the data series
            ds = new DataSeriesBar();

            // Set the bar type
            dc.BarType = DataCollectionBar.BarTypeEnum.Horizontal;

            // Create the chart style
            cs.ChartCanvas = this.chartCanvas;
            cs.TextCanvas = this.textCanvas;
            cs.Title = "";
            // X spans -2.5 to 110, a range of 112.5 units. The bar length is the raw value in
            // these units, so values outside that range fall beyond the axis.
            cs.Xmin = -2.5;
            cs.Xmax = 110;
            cs.Ymin = 0;
            cs.Ymax = 1;
            cs.XTick = 25;
            cs.YTick = 1;
            cs.GridlinePattern = ChartStyleGridLines.GridlinePatternEnum.Dot;
            cs.GridlineColor = Brushes.Black;
            cs.AddChartStyle(this.tbTitle, this.tbXLabel, this.tbYLabel);

            // Create the data series collection for the bar chart
            dc.DataList.Clear();
            ds = new DataSeriesBar();                //new data series
            ds.BorderColor = Brushes.Violet;     //bar border is violet
            ds.FillColor = Brushes.Yellow;       //bar fill is yellow
            ds.BarWidth = 0.3;                   //bar width is 30% of axis width.

            // Runs once, giving a single bar.
            for (int x = 0; x < 1; x++)
            {
                double y = 0;
                double length = _value;
                // X is the bar length and Y is its position on the 0 to 1 axis, because the bar
                // type is horizontal.
                ds.LineSeries.Points.Add(new Point(length, y));
            }

            // Add the data series to the data collection
            dc.DataList.Add(ds);

            // Add bars to the chart
            dc.AddBars(cs);
        }
    } // end class BarChart
} // end namespace Welbetor.Dtm.QualeNor.LoopTest
