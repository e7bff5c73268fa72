using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using QualeNor.TCUserTable;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    public class TCDataCollection
    {
        private List<TCDataSeries> dataList;
        /// <summary>
        /// constructor
        /// </summary>
        public TCDataCollection()
        {
            dataList = new List<TCDataSeries>();
        }

        /// <summary>
        /// This method should be called before the AddLines method
        /// </summary>
        public List<TCDataSeries> DataList { get => dataList; set => dataList = value; }

        /// <summary>
        /// put the points onto the canvas
        /// </summary>
        /// <param name="cs"></param>
        public void AddLines(TCChartStyle cs)
        {
            // Loop through the series one at a time
            int n = 0;
            foreach (TCDataSeries ds in this.DataList)
            {
                // Series left with the default name get a name from their position in the list,
                // for example the third series becomes DataSeries2.
                if (ds.SeriesName == "Default Name")
                {
                    ds.SeriesName = "DataSeries" + n.ToString();
                }

                //// Create the pattern for the line
                ds.AddLinePattern();

                // Translate from axis coordinate space to canvas coordinate space
                for (int i = 0; i < ds.LineSeries.Points.Count; i++)
                {
                    // Points are replaced in place with canvas coordinates, so calling AddLines
                    // twice on the same series would transform them twice.
                    ds.LineSeries.Points[i] = cs.NormalizePoint(ds.LineSeries.Points[i]);
                }

                // Add the path that points to the geometry to the canvas
                cs.ChartCanvas.Children.Add(ds.LineSeries);

                // n counts every series, named or not, so generated names follow each series'
                // position in the list.
                n += 1;
            }
        }
    }

}
