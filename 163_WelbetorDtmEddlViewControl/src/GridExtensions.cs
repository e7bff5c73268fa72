/*
 * Adds a child to a WPF Grid and positions it in one call, returning the grid so calls can be
 * chained.
 */
using System;

using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl
{
    public static class GridExtensions
    {
        /// <summary>
        /// UI部品 <see cref="Grid">Grid</see>へ子UIを追加をチェック
        /// </summary>
        /// <param name="grid">Grid</param>
        /// <param name="element">子UIのElement</param>
        /// <param name="rowIndex">RowDefinition性質に指定した分割領域の行番号 </param>
        /// <param name="columnIndex">ColumnDefinition性質に指定した分割領域の列番号</param>
        /// <param name="rowSpan">RowDefinition性質に指定した分割領域が重なる行数</param>
        /// <param name="columnSpan">ColumnDefinition性質に指定した分割領域が重なる列数</param>
        /// <returns>子UIを追加したGrid</returns>
        public static Grid AddChild(this Grid grid, UIElement element, int rowIndex, int columnIndex, int rowSpan, int columnSpan)
        {
            // Spans below 1 throw before the grid is touched. Row and column indexes are passed to
            // Grid as given.
            if (rowSpan < 1)
            {
                throw new ArgumentOutOfRangeException("rowSpan");
            }
            if (columnSpan < 1)
            {
                throw new ArgumentOutOfRangeException("columnSpan");
            }

            // For example, AddChild(btn, 1, 0, 1, 2) places btn in row 1, spanning columns 0 and
            // 1.
            grid.Children.Add(element);
            Grid.SetRow(element, rowIndex);
            Grid.SetColumn(element, columnIndex);
            Grid.SetRowSpan(element, rowSpan);
            Grid.SetColumnSpan(element, columnSpan);

            return grid;
        }

   }
}
