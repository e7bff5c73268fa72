/*
 * Static helpers for reaching generated WPF containers and walking the visual tree. GetCell uses
 * GetRow to get the row container, then finds that row's cells presenter with the depth-first
 * GetVisualChild and asks the presenter's generator for the cell. A virtualized DataGrid creates
 * containers only for items near the viewport, so GetRow and GetCell scroll the target into view
 * and force a layout pass before looking it up again.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Welbetor.RCCT.UI.Concentration_004204
{
    public static class DataGridHelper
    {
        /// <summary>
        /// Returns null when no row container exists. If the cell is still missing after the row is
        /// realized, it is scrolled into view horizontally before a second lookup.
        /// </summary>
        public static DataGridCell GetCell(DataGrid dataGrid, int row, int column)
        {
            DataGridRow rowContainer = GetRow(dataGrid, row);
            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(rowContainer);
                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                if (cell == null)
                {
                    dataGrid.ScrollIntoView(rowContainer.Item, dataGrid.Columns[column]);
                    // UpdateLayout makes the generator create the containers synchronously, so the
                    // second ContainerFromIndex call can find them.
                    dataGrid.UpdateLayout();
                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
                }
                return cell;
            }
            return null;
        }

        public static DataGridRow GetRow(DataGrid dataGrid, int index)
        {
            DataGridRow row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                dataGrid.ScrollIntoView(dataGrid.Items[index]);
                dataGrid.UpdateLayout();
                row = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(index);
            }
            return row;
        }

        /// <summary>
        /// Searches depth-first in pre-order, so parent itself is never returned. Each child's
        /// whole subtree is searched before its next sibling, and the first match ends the search;
        /// returns null if nothing matches.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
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
        /// Counts matches breadth-first, starting with parent itself: index 0 is the nearest match
        /// and index 1 the next one at the same or a deeper level. The subtree below a match is not
        /// searched, so matches nested inside it are never counted.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent, int index) where T : Visual
        {
            T child = default(T);
            int count = 0;
            Queue<Visual> visuals = new Queue<Visual>();
            visuals.Enqueue(parent);
            while (visuals.Count > 0)
            {
                Visual v = visuals.Dequeue();
                child = v as T;
                if (child != null)
                {
                    if (count == index)
                    {
                        break;
                    }
                    count++;
                }
                else
                {
                    int numVisuals = VisualTreeHelper.GetChildrenCount(v);
                    for (int i = 0; i < numVisuals; i++)
                    {
                        visuals.Enqueue((Visual)VisualTreeHelper.GetChild(v, i));
                    }
                }
            }
            return child;
        }

        /// <summary>
        /// Breadth-first search by reference equality, which also tests parent itself.
        /// </summary>
        public static bool VisualChildExists(Visual parent, System.Windows.DependencyObject visualToFind)
        {
            Queue<Visual> visuals = new Queue<Visual>();
            visuals.Enqueue(parent);
            while (visuals.Count > 0)
            {
                Visual v = visuals.Dequeue();
                if (v == visualToFind)
                {
                    return true;
                }
                else
                {
                    int numVisuals = System.Windows.Media.VisualTreeHelper.GetChildrenCount(v);
                    for (int i = 0; i < numVisuals; i++)
                    {
                        visuals.Enqueue((Visual)System.Windows.Media.VisualTreeHelper.GetChild(v, i));
                    }
                }
            }
            return false;
        }
    }
}
