/*
 * Code-behind for a view that shows a list of X/Y points next to a line chart. RefreshChart draws
 * the gridlines from the point lists, then builds one blue solid series from the same data, and a
 * data collection converts its points into canvas coordinates and draws it. Cells in the list
 * become editable on double-click and are locked again on Enter or when focus leaves. Ctrl+C
 * copies the selected rows as tab-separated X/Y lines. Ctrl+V writes clipboard lines into
 * consecutive rows of the DataContext view model, starting at the first selected row, and then
 * calls UpdateState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Welbetor.Dtm.QualeNor.TCUserTable;

namespace QualeNor.TCUserTable
{
    /// <summary>
    /// TCUserTableView.xaml の相互作用ロジック
    /// </summary>
    public partial class TCUserTableView : UserControl
    {
        public TCUserTableView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// グラフを再描画する
        /// </summary>
        public void RefreshChart(List<double> list_x, List<double> list_y, int drawCnt, bool isChartReversed )
        {
            // 線色 
            Brush lineColor = Brushes.Transparent;

            // グリッド線
            TCChartStyleGridlines cs = TCChartStyleGridlines.Create(this.chartCanvas, this.chartGrid, this.textCanvas,
                lineColor,                                    // line
                TCChartStyleGridlines.GridlinePatternEnum.Dot,                // pattern
                Brushes.Black);                              // text

            // データのないグリッd線を表示する
            cs.Init(list_x, list_y, drawCnt, isChartReversed);

            // データ
            TCDataSeries ds1 = new TCDataSeries(
                Brushes.Blue,
                TCSymbols.SymbolTypeEnum.None,
                Brushes.Blue,
                "TC",
                TCDataSeries.LinePatternEnum.Solid,
                1);

            ds1.AddPoint(list_x, list_y, drawCnt);

            // AddLines only draws series already in DataList, so ds1 must be added before it is
            // called; it rewrites each point through cs.NormalizePoint into canvas coordinates and
            // adds the line to cs.ChartCanvas, on top of the gridlines drawn by cs.Init.
            TCDataCollection tcDataCollection = new TCDataCollection();
            // Add the first series here
            tcDataCollection.DataList.Add(ds1);
            tcDataCollection.AddLines(cs);
        }

        #region テキストボックスのイベント

        void TextBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var selectedItem = ListView.SelectedItem as PointParameterViewModel;

            // Rows flagged read-only keep their text boxes locked, so a double-click does not make
            // them editable.
            if (selectedItem.IsReadOnly)
            {
                // 強制的に読み取り専用項目へは転記しない
                return;
            }
            ((TextBox)sender).IsReadOnly = false;
            ((TextBox)sender).Background = Brushes.White;
        }

        /// <summary>
        /// Leaving the box ends editing by making it read-only again and clearing its background.
        /// </summary>
        void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).IsReadOnly = true;
            ((TextBox)sender).Background = Brushes.Transparent;
        }

        void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                // Focus moves down to the next element first, and then the text box that was left
                // is locked.
                case Key.Return:
                    ((TextBox)sender).MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
                    ((TextBox)sender).IsReadOnly = true;
                    ((TextBox)sender).Background = Brushes.Transparent;
                    break;
            }
        }

        #endregion

        #region リストビューのイベント

        #region IDE からコントロール生成時に実行

        private void ListView_Loaded(object sender, RoutedEventArgs e)
        {
            // 項目数が少ないときでもヘッダーの幅を項目の幅に合わせる
            foreach (GridViewColumn gv in (ListView.View as GridView).Columns)
            {
                // Setting the width to 0 and then to NaN (auto) makes the GridView measure each
                // column again; assigning NaN to a column that is already NaN would not change the
                // value, so no new measure would happen.
                gv.Width = 0;
                gv.Width = double.NaN;
            }
        }

        #endregion

        #region テキストボックスのイベント

        /// <summary>
        /// テキストボックスを選択状態にする
        /// </summary>
        private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((TextBox)sender).Background = SystemColors.HighlightBrush;
        }

        /// <summary>
        /// テキストボックスを選択状態にする
        /// </summary>
        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ((ListViewItem)sender).IsSelected = true;
            ((ListViewItem)sender).Background = SystemColors.HighlightBrush;
        }
        /// <summary>
        /// Losing focus clears both the selection and the highlight that the mouse-down handler
        /// set.
        /// </summary>
        private void ListViewItem_LostFocus(object sender, RoutedEventArgs e)
        {
            ((ListViewItem)sender).IsSelected = false;
            ((ListViewItem)sender).Background = Brushes.Transparent;
        }

        #endregion

        #region キー操作

        /// <summary>
        /// キー操作
        /// </summary>
        private void ListView_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// キー操作
        /// </summary>
        private void ListView_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.C:

                    // The comparison is exact equality, so only Control alone counts; Ctrl+Shift+C
                    // does not copy.
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        // リストから選択された点を取り出してExcelに張り付けできるように
                        // クリップボードに TSV で入れる

                        string csv = string.Empty;

                        // Rows come out sorted by No, not in the order they were clicked;
                        // selecting No 3 and then No 1 gives "x1\ty1" then "x3\ty3", each ending
                        // with Environment.NewLine.
                        foreach (PointParameterViewModel listView in ListView.SelectedItems.OfType<PointParameterViewModel>().OrderBy(p => p.No))
                        {
                            csv += listView.PointX.DisplayValue;
                            csv += "\t";
                            csv += listView.PointY.DisplayValue;
                            csv += Environment.NewLine;
                        }

                        // クリップボードへ挿入
                        Clipboard.SetDataObject(csv, true);

                    }

                    break;

                       // ペースト
                case Key.V:

                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        // Excelで選択された点をできるだけ取り出してリストに挿入する
                        // クリップボードに TSV で入れられたら取得可能

                        // クリップボードから文字列取得
                        var clipBoard = Clipboard.GetText();
                        
                        // Empty clipboard text returns before UpdateState is called.
                        if (string.IsNullOrEmpty(clipBoard))
                        {
                            return;
                        }

                        // 値を登録する行を特定する
                        var pointParameter = ListView.SelectedItems.OfType<PointParameterViewModel>().OrderBy(p => p.No).FirstOrDefault();

                        if (pointParameter == null)
                        {
                            return;
                        }

                        // This index into ListView.Items is later used on the view model's
                        // PointParameterList, so both are expected to list the rows in the same
                        // order.
                        int rowIndex = ListView.Items.IndexOf(pointParameter);

                        // If the row is not found (-1), pasting starts at the first row.
                        if (rowIndex < 0)
                        {
                            rowIndex = 0;
                        }


                        // Lines are split only on "\r\n" and empty lines are dropped, so
                        // "1\t2\r\n\r\n3\t4" gives two records.
                        string[] clipBoardArray = clipBoard.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var clipItem in clipBoardArray)
                        {
                            // When the clipboard has more lines than the rows left, the extra
                            // lines are dropped and the method returns without calling
                            // UpdateState.
                            if (rowIndex > ListView.Items.Count - 1)
                            {
                                return;
                            }

                            string xText = string.Empty;
                            string yText = string.Empty;

                            // Trim also removes leading and trailing tabs, and one pass of Replace
                            // turns "1\t\t2" into "1\t2"; a run of three tabs still leaves one
                            // empty field.
                            string[] clipBoardRecordArray = clipItem.Trim().Replace("\t\t", "\t").Split(new string[] { "\t" }, StringSplitOptions.None);

                            if (clipBoardRecordArray == null)
                            {
                                break;
                            }

                            int count = clipBoardRecordArray.Count();

                            if (count == 0)
                            {
                                break;
                            }
                            else if (count == 1)
                            {
                                // With only one column, Y stays empty, so its TryParse fails and
                                // the row's Y value is left unchanged.
                                xText = clipBoardRecordArray[0].Trim('"');
                                yText = string.Empty;
                            }
                            else if (count >= 2)
                            {
                                // Columns after the second are ignored, and surrounding double
                                // quotes are removed, so "\"1.5\"" is written as 1.5.
                                xText = clipBoardRecordArray[0].Trim('"');
                                yText = clipBoardRecordArray[1].Trim('"');
                            }

                            double number;

                            // アプリケーションにスローされた文字列を double に変換を試行
                            if (double.TryParse(xText, out number))
                            {

                                // 温度学用テーブル・目盛間隔の転記
                                (this.DataContext as TCUserTableViewModel).PointParameterList[rowIndex].PointX.DisplayValue = xText;

                                // アプリケーションにスローされた文字列を double に変換を試行
                                double yNumber;
                                // Y is written only when X also parsed, so a line with a bad X
                                // leaves both values of that row unchanged.
                                if (double.TryParse(yText, out yNumber))
                                {

                                    // 温度学用テーブル・許容差の転記
                                    (this.DataContext as TCUserTableViewModel).PointParameterList[rowIndex].PointY.DisplayValue = yText;
                                }
                            }

                            // The row index moves on for every clipboard line, even when nothing
                            // was written, so a bad line still uses up one row.
                            rowIndex ++;
                        }

                        (this.DataContext as TCUserTableViewModel).UpdateState();

                    }

                    break;
            }
        }

        #endregion

        #endregion

    }
}
