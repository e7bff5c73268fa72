/*
 * Fetches row and cell containers from a WPF DataGrid and searches the visual tree. With UI
 * virtualization, off-screen rows and cells may have no container, so each lookup first asks the
 * generator and, on null, scrolls the grid and runs a synchronous layout pass before asking again.
 * GetCell builds on GetRow and then on the depth-first GetVisualChild, which finds the row's cells
 * presenter. The indexed GetVisualChild overload and VisualChildExists search breadth-first
 * instead, and they also test the starting element itself.
 */
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Welbetor.IA.Rcct4.UI.Concentration
{
    /// <summary>
    /// Class which provides helper method for DataGrid
    /// </summary>
    public static class DataGridHelper
    {
        /// <summary>
        /// DataGridの指定セルを取得
        /// https://msdn.microsoft.com/ja-jp/library/hh780711(v=vs.90).aspx
        /// </summary>
        /// <remarks>
        /// 仮想化、遅延読み込みにより、指定行が描画されていないため、
        /// Containerが取得できない場合は、もう一回DataGridを指定行へ
        /// スクロールしてから、Containerを取得する。
        /// </remarks>
        /// <param name="dataGrid">検索対象のDataGrid</param>
        /// <param name="row">行番号</param>
        /// <param name="column">列番号</param>
        /// <returns>DataGridCellオブジェクト</returns>
        public static DataGridCell GetCell(DataGrid dataGrid, int row, int column)
        {
            // A null grid gives null instead of an exception.
            if (dataGrid == null) return null;
            var rowContainer = GetRow(dataGrid, row);

            if (rowContainer != null)
            {
                // The first DataGridCellsPresenter found depth-first inside the row generates the
                // cell containers, one per column index.
                var presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);

                // try to get the cell but it may possibly be virtualized
                var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);

                // The column may be virtualized. ScrollIntoView with both the row item and the
                // column, followed by UpdateLayout, makes WPF generate the container now, so the
                // second lookup can succeed. It can still return null.
                if (cell == null)
                {
                    // now try to bring into view and retreive the cell               
                    dataGrid.ScrollIntoView(rowContainer.Item, dataGrid.Columns[column]);
                    dataGrid.UpdateLayout();
                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                }
                return cell;
            }
            return null;
        }

        /// <summary>
        /// DataGridの指定行を取得
        /// </summary>
        public static DataGridRow GetRow(DataGrid dataGrid, int index)
        {
            if (dataGrid == null) return null;
            // Returns null for any row whose container has not been realized, for example one
            // scrolled out of view.
            DataGridRow row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                // The index must lie within dataGrid.Items, because this indexer throws for an
                // out-of-range index.
                dataGrid.ScrollIntoView(dataGrid.Items[index]);
                // UpdateLayout forces the container generation that ScrollIntoView only schedules.
                // Without it the retry below would see the same null.
                dataGrid.UpdateLayout();
                row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        /// <summary>
        /// 親要素の子要素を再帰的に検索し、
        /// その中で指定した型と一致する最初の要素を返す
        /// </summary>
        /// <param name="parent">親要素</param>
        public static T GetVisualChild<T>(System.Windows.Media.Visual parent) where T : System.Windows.Media.Visual
        {
            // Stays null when no descendant matches. The parent itself is never tested.
            T child = default(T);

            var numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                var v = (System.Windows.Media.Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    // Recurses into a child before moving to its next sibling. The result is
                    // therefore the first match in depth-first pre-order, not the shallowest one.
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// 親要素の子要素を再帰的に検索して、
        /// index番目（0始まり）に一致する型のVisualを返す
        /// </summary>
        public static T GetVisualChild<T>(System.Windows.Media.Visual parent, int index) where T : System.Windows.Media.Visual
        {
            T child = default(T);

            // Counts matches in breadth-first order, starting with the parent itself. With index 0
            // and a parent that is already a T, the parent is returned.
            int count = 0;
            var queue = new System.Collections.Generic.Queue<System.Windows.Media.Visual>();
            queue.Enqueue(parent);
            while (queue.Count > 0)
            {
                var visual = queue.Dequeue();
                child = visual as T;
                // Only non-matching visuals have their children queued. Matches nested inside
                // another match are never visited or counted.
                if (child == null)
                {
                    // parent
                    var numVisuals = VisualTreeHelper.GetChildrenCount(visual);
                    for (int i = 0; i < numVisuals; i++)
                    {
                        var v = (System.Windows.Media.Visual)VisualTreeHelper.GetChild(visual, i);
                        queue.Enqueue(v);
                    }
                }
                else if (count == index)
                {
                    break;
                }
                else
                {
                    // Counts a match that was passed over. For index 2, the first two matches
                    // raise count to 2 and the third match stops the loop.
                    ++count;
                }
            }
            return child;
        }

        /// <summary>
        /// 指定した要素のVisual型 Childに、visualToFindとなる要素が存在
        /// するかどうかを調べる
        /// </summary>
        public static bool VisualChildExists(System.Windows.Media.Visual parent, DependencyObject visualToFind)
        {
            var queue = new System.Collections.Generic.Queue<System.Windows.Media.Visual>();
            queue.Enqueue(parent);

            while (queue.Count > 0)
            {
                var visual = queue.Dequeue();
                var childDo = visual as DependencyObject;
                // Compares references, so only the exact instance counts. Passing the parent
                // itself as visualToFind returns true.
                if (childDo == visualToFind)
                {
                    return true;
                }

                // parent
                var numVisuals = VisualTreeHelper.GetChildrenCount(visual);
                // Enqueues every child, so the whole subtree is searched breadth-first until a hit
                // is found or the queue is empty.
                for (int i = 0; i < numVisuals; i++)
                {
                    var v = (System.Windows.Media.Visual)VisualTreeHelper.GetChild(visual, i);
                    queue.Enqueue(v);
                }
            }
            return false;
        }
    }
}
