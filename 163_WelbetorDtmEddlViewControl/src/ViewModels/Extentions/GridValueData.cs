/*
 * Carries column pairs of values for a grid and turns a list of them into a DataTable. Each
 * GridValueData supplies one X/Y column pair with captions and formats. CreateDataTable lays the
 * pairs side by side and fills the cells through formatter delegates supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welbetor.Dtm.EddlViewControl.DashBoard;
using System.Data;
using System.Windows.Media;

namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    public class GridValueCaption
    {
        public string Caption { get; set; }

        public Brush Brush { get; set; }
    }

    /// <summary>
    /// One X/Y column pair. Values is created with the object, and only its contents change.
    /// </summary>
    public class GridValueData<T>
    {
        public GridValueCaption XCaption { get; set; }
        public GridValueCaption YCaption { get; set; }
        private List<T> values = new List<T>();
        public List<T> Values
        {
            get { return values; }
        }
        public IValueFormat XValueFormat { get; set; }
        public IValueFormat YValueFormat { get; set; }
    }

    /// <summary>
    /// Bundles the column pairs with formatters that turn a value and its format into display text.
    /// </summary>
    public class GridValueDataViewModel<T>
    {
        public List< GridValueData< T >> Datas { get; set; }
        public Func<T,IValueFormat,string> XDisplayFormator { get; set; }
        public Func<T, IValueFormat, string> YDisplayFormator { get; set; }
    }

    public static class GridValueDataUtility
    {

        /// <summary>
        /// Adds columns X0, Y0, X1, Y1 and so on in list order, captioned from each pair, plus
        /// enough rows for the longest pair. Example: pairs with 3 and 5 values give four columns
        /// and five rows, and rows 3 and 4 of X0 and Y0 stay empty. An empty list gives a table
        /// with no columns or rows.
        /// </summary>
        public static DataTable CreateDataTable<T>(List<GridValueData<T>> datas, Func<T, IValueFormat, object> xValueFormator, Func<T, IValueFormat, object> yValueFormator)
        {
            DataTable dataTable = new DataTable();
            int index = 0;
            int maxRowCount = 0;
            int tRowCount = 0;
            foreach(GridValueData<T> item in datas)
            {
                DataColumn colx = new DataColumn("X"+index.ToString());
                colx.Caption = item.XCaption.Caption;

                DataColumn coly = new DataColumn("Y"+index.ToString());
                coly.Caption = item.YCaption.Caption;

                dataTable.Columns.Add(colx);
                dataTable.Columns.Add(coly);


                if (maxRowCount < item.Values.Count)
                {
                    maxRowCount = item.Values.Count;
                }

                index++;
            }

            // All rows are created before filling, so every pair can set its cells by row index.
            for(int i = 0; i < maxRowCount; i++)
            {
                DataRow row = dataTable.NewRow();
                dataTable.Rows.Add(row);
            }

            index = 0;
            foreach(GridValueData<T> item in datas)
            {
                tRowCount = item.Values.Count;

                for (int i = 0; i < tRowCount; i++)
                {
                    // Each formatter gets the whole value together with the matching axis format
                    // and chooses what goes into the cell.
                    dataTable.Rows[i]["X" + index.ToString()] = xValueFormator(item.Values[i], item.XValueFormat);
                    dataTable.Rows[i]["Y" + index.ToString()] = yValueFormator(item.Values[i], item.YValueFormat);
                }
                index++;
            }

            return dataTable;
        }
    }
}
