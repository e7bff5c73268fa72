/*
 * Draws a single line chart onto chartCanvas, with the axis text drawn on textCanvas. Each
 * RefreshChart call sizes the drawing canvas to its grid and clears the previous drawing. It then
 * builds a new chart style with fixed 0–100 axes and dotted black gridlines, and a new series from
 * the first drawCount points, fenced by the corner points (0,0) and (100,100). Finally it passes
 * the style to the data collection, which draws the lines. The three fields are recreated on every
 * call, so nothing carries over between refreshes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Generic;


namespace Welbetor.Dtm.QualeNor.SignalCharacterizer
{
    /// <summary>
    /// Interaction logic for LineChart.xaml
    /// </summary>
    public partial class LineChart : UserControl
    {
        private SCChartStyleGridlines cs;
        private SCDataCollection dc;
        private SCDataSeries ds;

        public LineChart()
        {
            InitializeComponent();          
        }

        public void RefreshChart(List<PointParameter>pointList, uint drawCount)
        {
            // ActualWidth and ActualHeight are only set by WPF layout, so a call made before the
            // grid has been laid out sizes the canvas to zero.
            chartCanvas.Width = chartGrid.ActualWidth;
            chartCanvas.Height = chartGrid.ActualHeight;

            chartCanvas.Children.Clear();
            // Removes every child except the one at index 0, so that first text element survives
            // each redraw while earlier labels are dropped.
            textCanvas.Children.RemoveRange(1, textCanvas.Children.Count - 1);

            cs = new SCChartStyleGridlines();
            dc = new SCDataCollection();
            ds = new SCDataSeries();

            //////////////////////////////////////////////////////////////////////
            // SCChartStyle 
            //////////////////////////////////////////////////////////////////////
            cs.ChartCanvas = chartCanvas;
            cs.TextCanvas = textCanvas;

            cs.Title = "";
            cs.Xmin = 0;
            cs.Xmax = 100;
            cs.Ymin = 0;
            cs.Ymax = 100;
            cs.XTick = 10;
            cs.YTick = 10;
            cs.XLabel = "";
            cs.YLabel = "";

            cs.TextCanvas.Background = Brushes.Snow; // inherited property from SCChartStyle
            cs.GridlinePattern = SCChartStyleGridlines.GridlinePatternEnum.Dot;
            cs.GridlineColor = Brushes.Black;


            // The style must be applied before AddLines at the end, which takes this style object
            // to draw the series.
            cs.AddChartStyle();

            //////////////////////////////////////////////////////////////////////
            // SCDataCollection 
            //////////////////////////////////////////////////////////////////////
            ds = new SCDataSeries();

            ds.Symbols.BorderColor = Brushes.Blue;
            ds.Symbols.SymbolType = SCSymbols.SymbolTypeEnum.Circle;

            ds.LineColor = Brushes.Red;


            ds.SeriesName = "SC";
            ds.LinePattern = SCDataSeries.LinePatternEnum.Solid;

            ds.LineThickness = 1;


            // Fixed start and end points make the line always run from corner to corner; for
            // example, drawCount 2 with (20,30) and (60,70) draws (0,0), (20,30), (60,70),
            // (100,100).
            ds.LineSeries.Points.Add(new System.Windows.Point(0,0));

            // drawCount must not exceed pointList.Count, because the loop indexes the list
            // directly.
            for (int i = 0; i < drawCount; i++)
            {
                ds.LineSeries.Points.Add
                    (new System.Windows.Point(pointList[i].PointX, pointList[i].PointY));
            }

            ds.LineSeries.Points.Add(new System.Windows.Point(100,100));

            dc.DataList.Add(ds);

            dc.AddLines(cs); // cs is SCChartStyle object
        }
    }
}
