using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Threading;
namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    /// <summary>
    /// DataGrid that swaps the template of the new-item placeholder row between an "add" template
    /// and the default row template, so the placeholder shows an add icon until it is clicked and
    /// then behaves as an editable row.
    /// </summary>
    public class CustomStandardDataGrid : System.Windows.Controls.DataGrid
    {
        //Default Row template of the DataGrid control
        private System.Windows.Controls.ControlTemplate mDefaultRowControlTemplate;
        //New Row template of the DataGrid control
        //which is displayed only during AddNew/New Row template is applied to it.
        private System.Windows.Controls.ControlTemplate mNewRowControlTemplate;

        public CustomStandardDataGrid()
            : base()
        {
            this.MouseLeftButtonDown += OnMouseLeftButtonDown;
            // FindResource throws if "NewRowHeaderTemplate" cannot be resolved from this control's
            // resources, so construction fails without it.
            mNewRowControlTemplate = (System.Windows.Controls.ControlTemplate)this.FindResource("NewRowHeaderTemplate");

            LoadingRow += (s, e) =>
            {
                // The first row ever loaded supplies the default template; it must be a normal
                // row's template, because every later restore copies it.
                if (this.mDefaultRowControlTemplate == null)
                    this.mDefaultRowControlTemplate = e.Row.Template;
                if (e.Row.Item == System.Windows.Data.CollectionView.NewItemPlaceholder)
                {
                    // This DataGridRow control is NewRow which is currently in Editing mode.
                    // Set the NewRow template which has Add icon displayed.
                    e.Row.Template = this.mNewRowControlTemplate;
                    // Without a layout pass the newly assigned template is not applied before the
                    // row is shown.
                    e.Row.UpdateLayout(); // Required to show Add button on New Row
                }

                // Handle mouse left button click but dont cancel the event.
                e.Row.MouseLeftButtonDown += OnMouseLeftButtonDown;
            };

            // Rows are recycled, so a placeholder row leaving the view must get the default
            // template back, or a reused container would keep the add template.
            UnloadingRow += (s, e) =>
            {
                if (e.Row.Item == System.Windows.Data.CollectionView.NewItemPlaceholder &&
                   e.Row.Template != mDefaultRowControlTemplate)
                {
                    // Set the default template to the NewRow control
                    // which allows editing of the cell.
                    e.Row.Template = this.mDefaultRowControlTemplate;
                    e.Row.UpdateLayout(); // Required for edits to be tracked
                }
            };

            // When a row is committed while a new item is still being added, the placeholder
            // template is reset at ApplicationIdle so the grid has finished regenerating rows
            // first.
            RowEditEnding += (s, e) =>
            {
                //To display the icons in "New Row" when a single row is added
                if ((CollectionViewSource.GetDefaultView(this.ItemsSource) as IEditableCollectionView).IsAddingNew)
                    Dispatcher.Invoke(new DispatcherOperationCallback(ResetNewItemTemplate), DispatcherPriority.ApplicationIdle, this);
            };
        }

        /// <summary>
        /// Handles clicks on the grid and on each row; only a click on the placeholder row still
        /// showing the add template starts editing.
        /// </summary>
        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridRow row = sender as DataGridRow;
            if (row != null && row.Item == System.Windows.Data.CollectionView.NewItemPlaceholder
                && row.Template == this.mNewRowControlTemplate)
            {
                row.Template = this.mDefaultRowControlTemplate;
                row.UpdateLayout();

                // Set current item as NewRow so that subsequent call to BeginEdit() will
                // successfully put NewRow in Editing mode.
                this.CurrentItem = row.Item;

                // Now put the NewRow in Editing mode. Set focus to the first editable cell.
                DataGridHelper.GetCell(this, Items.IndexOf(row.Item), 0).Focus();
                this.BeginEdit();
            }
        }

        /// <summary>
        /// Assumes the placeholder is the last item in Items; GetRow may return null if that row is
        /// not generated, which this method does not check.
        /// </summary>
        private object ResetNewItemTemplate(object arg)
        {
            // Get the row containing the New Item placeholder
            DataGridRow row = DataGridHelper.GetRow(this, (this.Items.Count - 1));
            if (row.Template != mNewRowControlTemplate)
            {
                // Set the NewRow template which has Add icon displayed.
                row.Template = mNewRowControlTemplate;
                row.UpdateLayout(); // Required to show Add button on New Row
            }

            return null;
        }
    }
}
