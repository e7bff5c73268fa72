using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor.SignalCharacterizer
{
    public class SCDataCollection
    {
        private List<SCDataSeries> dataList = new List<SCDataSeries>();

        public List<SCDataSeries> DataList
        {
            get { return dataList; }
            set { dataList = value; }
        }

        /// <summary>
        /// Turns the points of every series into canvas coordinates, adds the line to the chart
        /// and draws the series' marker at each point. Series still named "Default Name" are
        /// named after their place in the list.
        /// </summary>
        public void AddLines(SCChartStyle cs)
        {
            int i = 0;
            foreach (SCDataSeries dataSeries in DataList)
            {
                if (dataSeries.SeriesName == "Default Name")
                {
                    dataSeries.SeriesName = "DataSeries" + i;
                }
                dataSeries.AddLinePattern();
                for (int p = 0; p < dataSeries.LineSeries.Points.Count; p++)
                {
                    dataSeries.LineSeries.Points[p] = cs.NormalizePoint(dataSeries.LineSeries.Points[p]);
                }
                cs.ChartCanvas.Children.Add(dataSeries.LineSeries);
                foreach (System.Windows.Point pt in dataSeries.LineSeries.Points)
                {
                    dataSeries.Symbols.AddSymbol(cs.ChartCanvas, pt);
                }
                i = i + 1;
            }
        }
    }
}
