/*
 * Code-behind for a status view that builds its view model, loads it on a background task, and
 * lets users drag status entries between DataGrids. A left-button press records the source grid
 * and start point, a mouse move past the system drag threshold resolves the selected row to its
 * entry in the view model's StatusList, and the drop handler passes that entry and the target grid
 * to the view model. The fields _dragDataGrid, startPoint and _dragData carry this state from
 * press to move to drop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CondensedStatus.BL;
using Welbetor.Dtm.CondensedStatus.Infrastructure;

namespace CondensedStatus.UI
{
    /// <summary>
    /// Interaction logic for CondensedStatusView.xaml
    /// </summary>
    public partial class CondensedStatusView : UserControl
    {
        /// <summary>
        /// View constructor
        /// </summary>
        public CondensedStatusView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize with a new model
        /// </summary>
        private void Initialize()
        {
            var model = new CondensedStatusModel();
            var viewModel = new CondensedStatusViewModel(model);
            DataContext = viewModel;
        }

        /// <summary>
        /// Initialize with the given model
        /// </summary>
        /// <param name="model"></param>
        public void Initialize(CondensedStatusModel model)
        {
            // DataContext is assigned before the background work starts, so bindings already point
            // at the view model while it loads.
            var viewModel = new CondensedStatusViewModel(model);
            DataContext = viewModel;

            // The work runs on a thread-pool task, so this method returns before loading finishes.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                viewModel.LoadingVisibility = true;

                try
                {
                    // The steps run in this order; an exception in any step skips the steps after
                    // it.
                    viewModel.RefreshMapping(CondensedStatusMapTriggerType.Import);
                    viewModel.RefreshAlarm();

                    // ここで依存関係をチェックしておく
                    viewModel.CheckDependency();

                    viewModel.InitializeSimulationMode();
                }
                catch (Exception ex)
                {
                    // The exception is written to the trace log and not rethrown, so the task
                    // itself ends without a fault.
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                }
                finally
                {
                    // Clearing the flag in finally hides the loading indicator on failure as well
                    // as on success.
                    viewModel.LoadingVisibility = false;
                }
            });
        }

        /// <summary>
        /// ある要素を含む上流のビジュアルツリーの要素を走査する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="current"></param>
        /// <returns></returns>
        private static T FindAnchestor<T>(DependencyObject current)
            where T : DependencyObject
        {
            // The starting element is tested first, then each visual parent in turn; reaching the
            // root without a match returns null.
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }

        private void DataGrid_DragOver(object sender, DragEventArgs e)
        {
            // Move is allowed only when the payload contains a DataGrid, which is what
            // DataGrid_PreviewMouseMove passes to DoDragDrop.
            if (e.Data.GetData(typeof(DataGrid)) != null)
            {
                e.Effects = DragDropEffects.Move;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            e.Handled = true;
        }

        private void DataGrid_Drop(object sender, DragEventArgs e)
        {
            var viewModel = this.DataContext as CondensedStatusViewModel;
            if (viewModel == null)
                return;

            // Only entries whose Utilization is Use.Used can be dropped into a category.
            if (_dragData.Utilization != Use.Used)
                return;

            // The grid that raised Drop is the target; the view model decides what the dropped
            // entry becomes there.
            var dropGrid = sender as DataGrid;
            viewModel.DataDrop(dropGrid, _dragData);
        }

        private void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var original = e.OriginalSource as DependencyObject;
            var scrollBar = UIHelpers.FindParent(original, "ScrollBar");
            if (scrollBar != null)
            {
                // スクロールバーを掴んでスクロールするときはドラッグしない
                return;
            }

            var grid = sender as DataGrid;
            if (grid != null)
            {
                // The source grid and press position are stored so DataGrid_PreviewMouseMove can
                // measure the distance and check that the move happens in the same grid.
                _dragDataGrid = grid;
                startPoint = e.GetPosition(grid);
            }
        }

        private void DataGrid_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            var original = e.OriginalSource as DependencyObject;
            var scrollBar = UIHelpers.FindParent(original, "ScrollBar");
            if (scrollBar != null)
            {
                // スクロールバーを掴んでスクロールするときはドラッグしない
                return;
            }

            var grid = sender as DataGrid;
            // A drag starts only while the button is still held and the pointer is over the grid
            // that received the press.
            if (e.LeftButton == MouseButtonState.Pressed && grid == _dragDataGrid && _dragDataGrid != null)
            {
                var current = e.GetPosition(grid);
                var diffx = Math.Abs(current.X - startPoint.X);
                var diffy = Math.Abs(current.Y - startPoint.Y);
                // Either axis alone can start the drag: with a minimum of 4 on both axes, a move
                // of 3 horizontally and 5 vertically passes on the vertical test.
                if (diffx > SystemParameters.MinimumHorizontalDragDistance ||
                    diffy > SystemParameters.MinimumVerticalDragDistance)
                {
                    var viewModel = (CondensedStatusViewModel)grid.DataContext;

                    var listItem = grid.SelectedItem as CondensedStatusComposite;

                    if (listItem == null)
                    {
                        // nullが返ってくることが稀にある
                        _dragData = null;
                        _dragDataGrid = null;
                        return;
                    }

                    // Rows are matched on the StatusByte and StatusBit pair, so _dragData is the
                    // entry from the view model's StatusList rather than the row object itself.
                    var matches = viewModel.StatusList
                        .Where(child =>
                            (listItem.StatusByte == child.StatusByte)
                            && (listItem.StatusBit == child.StatusBit));

                    try
                    {
                        // First throws when nothing matches; the catch clears the drag state so
                        // nothing is dropped.
                        _dragData = matches.First();
                    }
                    catch (Exception ex)
                    {
                        _dragData = null;
                        _dragDataGrid = null;
                        return;
                    }

                    var cr = _dragDataGrid.ItemsSource as IEnumerable<CondensedStatusComposite>;
                    if (cr != null)
                    {
                        // DoDragDrop blocks until the drop or cancel, so DataGrid_Drop runs while
                        // _dragData is still set; clearing _dragDataGrid afterwards means the next
                        // drag needs a new button press.
                        DragDrop.DoDragDrop(grid, grid, DragDropEffects.Move);

                        _dragDataGrid = null;
                    }
                }
            }
        }

        /// <summary>
        /// Drag start position in the DataGrid.
        /// </summary>
        private Point startPoint;

        /// <summary>
        /// Dragged status item
        /// </summary>
        private CondensedStatusComposite _dragData;

        /// <summary>
        /// DataGrid the drag started from
        /// </summary>
        private DataGrid _dragDataGrid;
    }
}
