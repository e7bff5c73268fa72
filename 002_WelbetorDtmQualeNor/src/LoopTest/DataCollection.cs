/*
 * Holds a list of data series and draws each onto a ChartStyle's canvas after mapping every point
 * through NormalizePoint.
 */
using System.Collections.Generic;

namespace Welbetor.Dtm.QualeNor.LoopTest
{
    public class DataCollection
    {
        private List<DataSeries> dataList = new List<DataSeries>();

        public DataCollection()
        {
        }

        public List<DataSeries> DataList
        {
            get { return dataList; }
            set { dataList = value; }

        }

        public void AddLines(ChartStyle cs)
        {
            // Counts every series, so an unnamed series at position 2 becomes "DataSeries2"
            // whether or not earlier ones were renamed.
            int i = 0;
            foreach (DataSeries dataSeries in DataList)
            {
                if (dataSeries.SeriesName == "Default Name")
                {
                    dataSeries.SeriesName = "DataSeries" + i;
                }
                dataSeries.AddLinePattern();
                // Points are overwritten in place with their normalized coordinates, so the series
                // no longer keeps its original data values.
                for (int p = 0; p < dataSeries.LineSeries.Points.Count; p++)
                {
                    dataSeries.LineSeries.Points[p] = cs.NormalizePoint(dataSeries.LineSeries.Points[p]);
                }
                
                cs.ChartCanvas.Children.Add(dataSeries.LineSeries);
                i = i + 1;
            }
                
        }

    } 

}
