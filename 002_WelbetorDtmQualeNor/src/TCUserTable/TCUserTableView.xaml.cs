/*
 * Hosts the TC user table screen. The constructor sets a TCUserTableViewModel as the data context
 * and registers RefreshChart as its chart callback. It then loads assembly, data and initial
 * values through chained background tasks. Ctrl+V in the grid writes tab-separated X/Y pairs from
 * the clipboard into the view model's point list, row by row. RefreshChart draws gridlines and one
 * line series from the X and Y lists. FunctionClose and Dispose both release the view model and
 * leave the field null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Fdt.Dtm.Infrastructure.UserInterface;

namespace Welbetor.Dtm.QualeNor.TCUserTable
{
    /// <summary>
    /// TCUserTableView.xaml の相互作用ロジック
    /// </summary>
    public partial class TCUserTableView : UserControl, IQualeNorView, IDisposable
    {
        public TCUserTableView()
        {
            InitializeComponent();
        }

        #region ■ Public メソッド.

        public TCUserTableView(ref IWpfEddlCommunicateFunction mainWindow, string _model, string _devType, string _devRev)
        {
            InitializeComponent();
            try
            {
                viewModel = new TCUserTableViewModel();
                viewModel.MainWindow = mainWindow;
                viewModel.RequestRefreshChart = RefreshChart;
                this.DataContext = viewModel;

                // The three chained steps run off the UI thread: LoadAsm, then LoadData only when
                // LoadAsm returned true (the && short-circuits), then InitData. The surrounding
                // try/catch does not catch exceptions thrown inside these tasks, because they run
                // later on other threads.
                var loadDataTask = Task<bool>.Factory.StartNew(() =>
                {
                    return viewModel.LoadAsm(_model, _devType, _devRev);
                }).ContinueWith<bool>((Task<bool> prevTask) =>
                {
                    return prevTask.Result && viewModel.LoadData();
                }).ContinueWith<bool>((Task<bool> prevTask) =>
                {
                    if (prevTask.Result)
                    {
                        // Invoke runs InitData on the UI thread and waits for it to finish before
                        // the task returns true.
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            viewModel.InitData();
                        }));
                        return true;
                    }
                    else
                    {
                        // Reached when either load step returned false, so the chain ends with
                        // false.
                        string message = "Initialize Failed.";
                        viewModel.ShowMessageBox(message, "TC User Table", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        public IQualeNorViewModelBase ViewModel
        {
            get { return viewModel; }
            // The setter casts, so assigning any other IQualeNorViewModelBase type throws
            // InvalidCastException.
            set { viewModel = (TCUserTableViewModel)value; }
        }

        public void Dispose()
        {
            viewModel.Dispose();
            viewModel = null;
            this.DataContext = null;
            GC.SuppressFinalize(this);
        }


        #endregion

        #region ■ Private フィールド.

        TCUserTableViewModel viewModel;

        #endregion

        #region ■ Private メソッド.

        public void FunctionClose()
        {
            try
            {
                if (viewModel != null)
                {
                    viewModel.FunctionClose();
                }
            }
            catch (Exception) { }

            // Clearing DataContext is queued to the dispatcher and runs after this method returns,
            // while the viewModel field is cleared at once.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.DataContext = null;
            }));
            viewModel = null;

        }

        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == (ModifierKeys.Control) &&
                 e.Key == Key.V)
            {
                string clipboardText = Clipboard.GetText();
                if (string.IsNullOrEmpty(clipboardText) == true)
                {
                    return;
                }

                var dataGrid = (DataGrid)sender;

                // IndexOf gives -1 when there is no current item, so pasting then starts at the
                // first row.
                int i = dataGrid.Items.IndexOf(dataGrid.CurrentItem);
                if (i < 0)
                {
                    i = 0;
                }

                // The X column is found by matching header text with the view model's X header
                // name. Its display position decides below which point field receives the first
                // value.
                var columnX = dataGrid.Columns.SingleOrDefault(c => c.Header.ToString() == viewModel.ColumnHeaderX);
                DataGridCellInfo cell = dataGrid.CurrentCell;

                // Each clipboard line fills one row, starting at the current row. Blank lines are
                // dropped by RemoveEmptyEntries and do not use up a row.
                foreach (var line in clipboardText.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Lines beyond the last row stop the paste, and this return also skips the
                    // UpdateState call after the loop.
                    if (i > dataGrid.Items.Count - 1)
                    {
                        return;
                    }

                    string x = string.Empty;
                    string y = string.Empty;

                    // Outer whitespace is trimmed, then each double tab is collapsed to one, so an
                    // empty cell between the values does not shift Y. Example: 1.5, tab, tab, 20
                    // splits into 1.5 and 20. Surrounding quotes are stripped next, so a quoted
                    // "2" becomes 2.
                    var vals = line.Trim().Replace("\t\t", "\t").Split(new string[] { "\t" }, StringSplitOptions.None);

                    if (vals == null)
                    {
                        break;
                    }

                    int cntLen = vals.Count();

                    if (cntLen == 0)
                    {
                        break;
                    }

                    if (cntLen == 1)
                    {
                        x = vals[0].Trim(new Char[] { '"' });
                        y = string.Empty;
                    }
                    else if (cntLen >= 2)
                    {
                        x = vals[0].Trim(new Char[] { '"' });
                        y = vals[1].Trim(new Char[] { '"' });
                    }

                    double temp;
                    if (double.TryParse(x, out temp))
                    {
                        // When the current cell lies right of the X column, the paste is treated
                        // as a Y column: the first value goes to PointY and any second value is
                        // ignored. Otherwise the first value goes to PointX, and the second goes
                        // to PointY only if it also parses; with abc as the second value, PointY
                        // keeps its old value.
                        if (cell.Column != null && columnX.DisplayIndex < cell.Column.DisplayIndex)
                        {
                            // X-Y
                            viewModel.PointParameterList[i].PointY.DisplayValue = x;
                        }
                        else
                        {
                            // Y-X
                            viewModel.PointParameterList[i].PointX.DisplayValue = x;

                            if (double.TryParse(y, out temp))
                            {
                                viewModel.PointParameterList[i].PointY.DisplayValue = y;
                            }
                        }
                    }

                    // The row advances even when x does not parse, so a non-numeric line such as a
                    // header leaves that row unchanged.
                    ++i;
                }

                // UpdateState runs once, after all rows are written.
                viewModel.UpdateState();
            }
        }

        /// <summary>
        /// Refresh the chart
        /// </summary>
        public void RefreshChart(List<double> list_x, List<double> list_y, int drawCnt, bool isChartReversed)
        {
            // A new gridline style is created on every call for the chart canvas, chart grid and
            // text canvas. It is initialised from both lists, drawCnt and the reversal flag before
            // the series is added.
            TCChartStyleGridlines StyleGridlines = TCChartStyleGridlines.Create(chartCanvas, chartGrid, textCanvas, Brushes.Transparent, TCChartStyleGridlines.GridlinePatternEnum.Dot, Brushes.Black);
            StyleGridlines.Init(list_x, list_y, drawCnt, isChartReversed);

            //----- 線と記号 -----         
            TCDataSeries line = new TCDataSeries(Brushes.Blue, TCSymbols.SymbolTypeEnum.None, Brushes.Blue, "TC", TCDataSeries.LinePatternEnum.Solid, 1);
            line.AddPoint(list_x, list_y, drawCnt);
            TCDataCollection dataCollection = new TCDataCollection() { DataList = { line } };
            dataCollection.AddLines(StyleGridlines);
        }
        #endregion



    }

}
