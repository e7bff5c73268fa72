/*
 * Gives the DataGrid's new-item placeholder row its own template, the NewRowHeaderTemplate
 * resource. When the user clicks that row, it is swapped to the grid's normal row template so the
 * row can be edited. The normal template is captured from the first row loaded. Rows are switched
 * back and forth in the LoadingRow, UnloadingRow and click handlers. After a new item is
 * committed, ResetNewItemTemplate puts the placeholder template back on the last row.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace Welbetor.RCCT.UI.Concentration_004204.Standard
{
    public class CustomStandardDataGrid : DataGrid
    {
        private ControlTemplate mDefaultRowControlTemplate;
        private ControlTemplate mNewRowControlTemplate;

        public CustomStandardDataGrid()
        {
            MouseLeftButtonDown += OnMouseLeftButtonDown;
            // FindResource throws if NewRowHeaderTemplate cannot be found from this control, so
            // the resource must be reachable at construction.
            mNewRowControlTemplate = (ControlTemplate)FindResource("NewRowHeaderTemplate");

            this.LoadingRow += delegate(object s, DataGridRowEventArgs e)
            {
                // The first row loaded supplies the grid's normal row template, which is kept so
                // rows can be restored later.
                if (mDefaultRowControlTemplate == null)
                {
                    mDefaultRowControlTemplate = e.Row.Template;
                }

                if (e.Row.Item == System.Windows.Data.CollectionView.NewItemPlaceholder)
                {
                    e.Row.Template = mNewRowControlTemplate;
                    e.Row.UpdateLayout();
                }

                // The grid itself also subscribes in the constructor, but only a DataGridRow
                // sender gets past the check in OnMouseLeftButtonDown.
                e.Row.MouseLeftButtonDown += OnMouseLeftButtonDown;
            };

            this.UnloadingRow += delegate(object s, DataGridRowEventArgs e)
            {
                // A row container leaving the grid gets the normal template back, so if it is
                // reused for a data item it does not keep the placeholder look.
                if (e.Row.Item == System.Windows.Data.CollectionView.NewItemPlaceholder && (e.Row.Template != mDefaultRowControlTemplate))
                {
                    e.Row.Template = mDefaultRowControlTemplate;
                    e.Row.UpdateLayout();
                }
            };

            this.RowEditEnding += delegate(object s, DataGridRowEditEndingEventArgs e)
            {
                // While a new item is being committed, ResetNewItemTemplate runs at
                // ApplicationIdle priority, after the grid has had time to create the next
                // placeholder row.
                IEditableCollectionView newItemsView = CollectionViewSource.GetDefaultView(this.ItemsSource) as IEditableCollectionView;
                if (newItemsView.IsAddingNew) // if there are new items being added
                    this.Dispatcher.Invoke(new DispatcherOperationCallback(ResetNewItemTemplate), DispatcherPriority.ApplicationIdle, this);
            };
        }

        void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridRow row = sender as DataGridRow;

            // Only a click on a placeholder that still shows its special template acts. The row is
            // switched to the normal template and made current. The cell at the row's item index
            // in column 0 is focused, and BeginEdit is called so the grid starts adding a new
            // item.
            if (row != null && row.Item == System.Windows.Data.CollectionView.NewItemPlaceholder && row.Template == mNewRowControlTemplate)
            {
                row.Template = mDefaultRowControlTemplate;
                row.UpdateLayout();
                this.CurrentItem = row.Item;
                DataGridCell cell = DataGridHelper.GetCell(this, this.Items.IndexOf(row.Item), 0);

                cell.Focus();
                this.BeginEdit();
            }
        }
        /// <summary>
        /// Returns null only because DispatcherOperationCallback requires an object result.
        /// </summary>
        private object ResetNewItemTemplate(object arg)
        {
            DataGridRow row = DataGridHelper.GetRow(this, this.Items.Count - 1); // whichever row is last in the list should now be the new placeholder

            if (row.Template != mNewRowControlTemplate)
            {
                row.Template = mNewRowControlTemplate;
                row.UpdateLayout();
            }

            return null;
        }
    }
}
