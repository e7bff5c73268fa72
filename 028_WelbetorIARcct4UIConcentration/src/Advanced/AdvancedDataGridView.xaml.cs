/*
 * Adds keyboard and scroll behaviour to a view that holds eight grids, dgT1 to dgT8. A grid takes
 * part in Tab navigation only when its DataGridViewModel carries a label that is not blank. Plain
 * Tab from the measured-value text box moves sideways to the same row of the next grid. From the
 * bottom-most such grid, Tab wraps to the next row of the top-most one. Ctrl+V is routed to the
 * view model's paste, and a scroll handler keeps the view pinned to the bottom as content grows.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Welbetor.IA.Rcct4.UI.Concentration.Properties;
using Welbetor.IA.Rcct4.UI.Concentration.Advanced.ViewModel;
using System.Security.Permissions;
using System.Windows.Input;
using System.Windows.Threading;
using Welbetor.IA.Rcct.Common;

namespace Welbetor.IA.Rcct4.UI.Concentration.Advanced
{
    /// <summary>
    /// Interaction logic for AdvancedDataGridView.xaml.
    /// </summary>
    public partial class DataGridView : UserControl
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridView"/> class.
        /// </summary>
        public DataGridView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// this event will handle the key down operation in the data grid
        /// </summary>
        /// <param name="sender">Control which invoke the event</param>
        /// <param name="e">event argument contains information of the event invoked</param>
        private void DataGridPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Read before any focus is moved, so this is the element that had focus in the main
            // window's focus scope when the key was pressed; both branches below test it.
            IInputElement focusedControl = FocusManager.GetFocusedElement(Application.Current.MainWindow);

            DataGrid dg = sender as DataGrid;

            // SelectedIndex is -1 when no row is selected. In the wrap branch that yields row 0 of
            // the first grid, since -1 + 1 = 0.
            int selectedDGRowIndex = dg.SelectedIndex;

            // Only an unmodified Tab is intercepted, so Shift+Tab and other combinations keep
            // WPF's default navigation.
            if (Keyboard.Modifiers == ModifierKeys.None && e.Key == Key.Tab)
            {
                // Tab pressed in any other element is left to default processing.
                if (focusedControl is TextBox && (focusedControl as TextBox).Name.Equals("txtMeasuredValue"))
                {
                    // This is an empty string when no grid qualifies, which sends the Tab to the
                    // else branch below.
                    string lastFocusableGridName = GetLastEditableGridName();

                    //if the dg is last focusable grid and selected item is not last line item in the dg then we have to move focus to first 
                    if (dg.Name.Equals(lastFocusableGridName, StringComparison.InvariantCultureIgnoreCase) && selectedDGRowIndex < dg.Items.Count - 1)
                    {
                        // The same label test found the last grid a moment earlier, so at least
                        // one grid qualifies here.
                        DataGrid firstCore = GetFirstEditableGrid();

                        firstCore.SelectedIndex = selectedDGRowIndex + 1;

                        // ContainerFromIndex returns null when that row's container has not been
                        // generated, for example a virtualized row off screen; the selection still
                        // changes but focus does not move.
                        DataGridRow dgr = (DataGridRow)firstCore.ItemContainerGenerator.ContainerFromIndex(selectedDGRowIndex + 1);

                        if (dgr != null)
                        {
                            // Moving Next from the row container lands on the first focusable
                            // element inside that row.
                            dgr.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        }

                        // Marking the key handled stops default Tab navigation from moving focus a
                        // second time.
                        e.Handled = true;
                    }
                    else
                    {
                        // Focus goes first to the last focusable element inside this grid, so that
                        // the following Next step leaves the grid and reaches whatever follows it
                        // in tab order.
                        dg.MoveFocus(new TraversalRequest(FocusNavigationDirection.Last));

                        ((FrameworkElement)Keyboard.FocusedElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

                        // Focus is read again because the two moves above have changed it.
                        IInputElement focus = FocusManager.GetFocusedElement(Application.Current.MainWindow);
                        if (focus is TextBox)
                        {
                            // Only a text box generated by a cell template has a DataGridCell as
                            // its TemplatedParent; any other target leaves the Tab unhandled.
                            DataGridCell dgc = (focus as TextBox).TemplatedParent as DataGridCell;

                            if (dgc != null)
                            {
                                DependencyObject obj = VisualTreeHelper.GetParent(dgc);
                                // The visual tree is walked upward until an element whose exact
                                // type is DataGrid is found. Reaching the root gives null.
                                while (obj != null && obj.GetType() != typeof(DataGrid))
                                {
                                    obj = VisualTreeHelper.GetParent(obj);
                                }
                                DataGrid dg1 = obj as DataGrid;
                                if (dg1 != null)
                                {
                                    // Keeping the same row index makes Tab step across the grids
                                    // row by row.
                                    dg1.SelectedIndex = selectedDGRowIndex;

                                    DataGridRow dgr = (DataGridRow)dg1.ItemContainerGenerator.ContainerFromIndex(selectedDGRowIndex);

                                    if (dgr != null)
                                    {
                                        dgr.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                                    }

                                    // The key is marked handled only when a grid was found;
                                    // otherwise Tab continues with default processing after the
                                    // two focus moves above.
                                    e.Handled = true;
                                }
                            }
                        }
                    }
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.V)
            {
                // Paste happens only when the grid is bound to a DataGridViewModel, but the key is
                // suppressed in every case below.
                DataGridViewModel dataGridViewModel = dg.DataContext as DataGridViewModel;

                if (dataGridViewModel != null)
                {
                    if (focusedControl is TextBox)
                    {
                        // This comparison ignores case. The measured-value box passes "mv", any
                        // other text box passes "ev", and the selected row's SelectedValue
                        // identifies the target.
                        if ((focusedControl as TextBox).Name.Equals("txtMeasuredValue", StringComparison.InvariantCultureIgnoreCase))
                        {
                            dataGridViewModel.PasteFromClipboard("mv", dg.SelectedValue);
                        }
                        else
                        {
                            dataGridViewModel.PasteFromClipboard("ev", dg.SelectedValue);
                        }
                    }
                }

                // Set whether or not a paste ran, so Ctrl+V never reaches the text box's own paste
                // handling.
                e.Handled = true;
            }


        }

        /// <summary>
        /// this function will return the name of the data grid which is the last focusable grid.
        /// this will means the bottom most grid in focusable grid of the core
        /// </summary>
        /// <returns>string type data gird name</returns>
        private string GetLastEditableGridName()
        {
            // Grids are searched from dgT8 down to dgT1, and the first one whose trimmed label is
            // non-empty and differs from BlankHeader (ignoring case) is returned. A grid without a
            // DataGridViewModel keeps the previous label, which has already failed the test, so
            // that grid is always skipped.
            string fIdDataGrid = string.Empty;

            DataGridViewModel dataGridViewModel = null;

            string label = string.Empty;

            //get data context of the grid
            dataGridViewModel = dgT8.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                // Trimming makes a whitespace-only label count as blank.
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            //if the data grid is not empty core then we will focus to this data grid
            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT8.Name;

                return fIdDataGrid;
            }

            dataGridViewModel = dgT7.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT7.Name;

                return fIdDataGrid;
            }

            dataGridViewModel = dgT6.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT6.Name;

                return fIdDataGrid;
            }

            dataGridViewModel = dgT5.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT5.Name;

                return fIdDataGrid;
            }

            dataGridViewModel = dgT4.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT4.Name;

                return fIdDataGrid;
            }

            dataGridViewModel = dgT3.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT3.Name;

                return fIdDataGrid;
            }

            dataGridViewModel = dgT2.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT2.Name;

                return fIdDataGrid;
            }

            dataGridViewModel = dgT1.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT1.Name;

                return fIdDataGrid;

            }

            // Reached only when none of the eight grids qualifies.
            return fIdDataGrid;
        }

        /// <summary>
        /// this function will get first focusable data grid (editable grid with data) as a return data
        /// </summary>
        /// <returns>Data grid which is found as first focusable data grid with data</returns>
        private DataGrid GetFirstEditableGrid()
        {
            // Mirrors GetLastEditableGridName but searches from dgT1 upward and returns the grid
            // itself. Example: labels on dgT2 and dgT5 make dgT2 the first grid and dgT5 the last.
            DataGrid fIdDataGrid = null;

            DataGridViewModel dataGridViewModel = null;

            string label = string.Empty;

            dataGridViewModel = dgT1.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT1;

                return fIdDataGrid;
            }

            dataGridViewModel = dgT2.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT2;

                return fIdDataGrid;

            }

            dataGridViewModel = dgT3.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT3;

                return fIdDataGrid;

            }

            dataGridViewModel = dgT4.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT4;

                return fIdDataGrid;
            }

            dataGridViewModel = dgT5.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT5;

                return fIdDataGrid;

            }

            dataGridViewModel = dgT6.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT6;

                return fIdDataGrid;

            }

            dataGridViewModel = dgT7.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT7;

                return fIdDataGrid;
            }

            dataGridViewModel = dgT8.DataContext as DataGridViewModel;

            if (dataGridViewModel != null)
            {
                label = dataGridViewModel.IDReferenceVM.Label.ToString().Trim();
            }

            if (!string.IsNullOrEmpty(label) && !label.Equals(Properties.Resources.BlankHeader, StringComparison.InvariantCultureIgnoreCase))
            {
                fIdDataGrid = dgT8;

                return fIdDataGrid;
            }

            // Null when no grid qualifies.
            return fIdDataGrid;
        }

        /// <summary>
        /// This handler is used for auto scroll to the end
        /// </summary>
        /// <param name="sender">control which invoke the generated event</param>
        /// <param name="e">event argunet which contain information of the event</param>
        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // ExtentHeightChange is positive only when content grows. User scrolling or shrinking
            // content leaves the position alone until new content arrives.
            if (e.ExtentHeightChange > 0 && sender is ScrollViewer)
            {
                (sender as ScrollViewer).ScrollToEnd();
            }
        }
    }
}
