/*
 * Code-behind for a grid view that sends Ctrl+V pastes to its view model and keeps an empty last
 * row in sight while scrolling; both handlers read the grid from the event sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Welbetor.IA.Rcct4.UI.Concentration.Standard
{
    public partial class DensityTableView : UserControl
    {
        public DensityTableView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The text box that has focus in the main window picks the paste target: the one named
        /// txtMeasuredValue (any case) passes "mv", any other text box passes "ev", each along with
        /// the grid's selected value.
        /// </summary>
        private void DataGridPreviewKeyDown(object sender, KeyEventArgs e)
        {
            IInputElement ctrl = FocusManager.GetFocusedElement(Application.Current.MainWindow);
            DataGrid dg = sender as DataGrid;
            int index = dg.SelectedIndex;
            if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.V))
            {
                DensityTableViewModel vm = dg.DataContext as DensityTableViewModel;
                if ((vm != null) && (ctrl is System.Windows.Controls.TextBox))
                {
                    if ((ctrl as System.Windows.Controls.TextBox).Name
                        .Equals("txtMeasuredValue", 
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        vm.PasteFromClipboard("mv", dg.SelectedValue);                        
                    }
                    else
                    {
                        vm.PasteFromClipboard("ev", dg.SelectedValue);
                    }
                }
                // Ctrl+V is marked handled even when nothing was pasted, so the key press does not
                // go on to the focused control.
                e.Handled = true;
            }
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            // Acts only when scrolled away from the top: a last row that is a DataPairViewModel
            // with both XValue and YValue empty is brought into view.
            if (e.VerticalOffset > 0)
            {
                if ((dg != null) && (dg.Items.Count > 0))
                {
                    DataPairViewModel vm = dg.Items[dg.Items.Count - 1] as DataPairViewModel;
                    if (vm != null
                         && string.IsNullOrEmpty(vm.XValue) && string.IsNullOrEmpty(vm.YValue))
                    {
                        dg.ScrollIntoView(dg.Items[dg.Items.Count - 1]);
                    }
                }
            }
        }
    }
}
