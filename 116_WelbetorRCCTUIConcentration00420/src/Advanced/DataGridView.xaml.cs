/*
 * Adjusts the keyboard and scrolling behaviour of a data grid. A plain Tab from the measured-value
 * text box is redirected so focus leaves that box and lands on the next cell of the previously
 * selected row. Ctrl+V in a grid text box goes to the view model's paste routine. Growing content
 * keeps the scroll viewer at its end.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Welbetor.RCCT.Common;
using Welbetor.RCCT.UI.Concentration_004204.Properties;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Automation.Peers;

namespace Welbetor.RCCT.UI.Concentration_004204.Advanced
{
    /// <summary>
    /// Interaction logic for DataGridView.xaml
    /// </summary>
    public partial class DataGridView : UserControl
    {
        public DataGridView()
        {
            InitializeComponent();
        }


        private void DataGridPreviewKeyDown(object sender, KeyEventArgs e)
        {
            IInputElement focusedControl = FocusManager.GetFocusedElement(Application.Current.MainWindow);
            var dataGrid = sender as DataGrid;
            // Captured before any focus moves, so the grid found afterwards can be reset to the
            // row the user was on.
            int index = dataGrid.SelectedIndex;
            // force to end the editing while changing focus
            if (Keyboard.Modifiers == ModifierKeys.None && e.Key == Key.Tab)
            {
                if (focusedControl is TextBox && (focusedControl as TextBox).Name.Equals("txtMeasuredValue"))
                {
                    // Jumping to the grid's last element and then one step further pushes focus
                    // out of the cell; the element reached is inspected next.
                    dataGrid.MoveFocus(new TraversalRequest(FocusNavigationDirection.Last));
                    (Keyboard.FocusedElement as FrameworkElement).MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));

                    IInputElement focusedControl2 = FocusManager.GetFocusedElement(Application.Current.MainWindow);
                    // If the newly focused element is not such a text box, the event stays
                    // unhandled and normal Tab processing continues.
                    if (focusedControl2 is TextBox)
                    {
                        var textBox = focusedControl2 as TextBox;
                        DataGridCell dc = textBox.TemplatedParent as DataGridCell;
                        if (dc != null)
                        {
                            DependencyObject dgc = VisualTreeHelper.GetParent(dc);
                            // Stops only at an element whose exact type is DataGrid, so a subclass
                            // would not end the walk; the loop otherwise ends at null.
                            while (dgc != null && dgc.GetType() != typeof(DataGrid))
                            {
                                dgc = VisualTreeHelper.GetParent(dgc);
                            }
                            var dgRow = dgc as DataGrid;
                            if (dgRow != null)
                            {
                                dgRow.SelectedIndex = index;
                                var row = (DataGridRow)dgRow.ItemContainerGenerator.ContainerFromIndex(index);
                                if (row != null)
                                {
                                    row.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                                }
                                e.Handled = true;
                                return;
                            }
                        }
                    }
                }
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.V)
            {
                DataGridViewModel advData = dataGrid.DataContext as DataGridViewModel;
                if (advData != null && focusedControl is TextBox)
                {
                    string controlName = (focusedControl as TextBox).Name;
                    if (controlName.Equals("txtMeasuredValue", StringComparison.InvariantCultureIgnoreCase))
                    {
                        advData.PasteFromClipboard("mv", dataGrid.SelectedValue);
                    }
                    else
                    {
                        advData.PasteFromClipboard("ev", dataGrid.SelectedValue);
                    }
                }
                // Set even when no view model or text box was found, so Ctrl+V never falls through
                // to default handling here.
                e.Handled = true;
            }
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // A positive extent change means the content grew, for example rows were appended.
            // Scrolling to the end then keeps the newest rows visible, while shrinking or ordinary
            // scrolling leaves the position alone.
            if (e.ExtentHeightChange > 0.0 && sender is ScrollViewer)
            {
                (sender as ScrollViewer).ScrollToEnd();
            }
        }
        
    }
}
