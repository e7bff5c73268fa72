/*
 * Attached property that, when true on a ToolBar, shows the template's overflow grid only while
 * the toolbar has overflow items. Setting it hooks Loaded and SizeChanged, and each of these
 * events checks HasOverflowItems again and updates the template part named OverflowGrid.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.Dtm.EddlViewControl
{
    /// <summary>
    /// 用以擴展ToolBar行為的附加類別
    /// </summary>
    public class ToolBarExtentionBehavior
    {
        public static readonly DependencyProperty ToHideOverflowGridProperty =
            DependencyProperty.RegisterAttached("ToHideOverflowGrid",
            typeof(bool), typeof(ToolBarExtentionBehavior),
            new FrameworkPropertyMetadata(false, OnPropertyChangedCallback));


        public static bool GetToHideOverflowGrid(ToolBar toolBar)
        {
            return (bool)toolBar.GetValue(ToHideOverflowGridProperty);
        }

        public static void SetToHideOverflowGrid(ToolBar toolBar, bool value)
        {
            toolBar.SetValue(ToHideOverflowGridProperty, value);
        }

        private static void OnPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ToolBar toolBar = sender as ToolBar;
            if (toolBar != null)
            {
                // The callback fires only when the value changes, so setting true twice does not
                // hook the handlers twice. Removing them with new delegates works because
                // delegates for the same static method compare equal.
                if (GetToHideOverflowGrid(toolBar))
                {
                    toolBar.Loaded += new RoutedEventHandler(toolBar_Loaded);
                    toolBar.SizeChanged += new SizeChangedEventHandler(toolBar_SizeChanged);
                }
                else
                {
                    toolBar.Loaded -= new RoutedEventHandler(toolBar_Loaded);
                    toolBar.SizeChanged -= new SizeChangedEventHandler(toolBar_SizeChanged);
                }
            }
        }

        private static void toolBar_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ChangeOverFlowGridVisibility(sender as ToolBar);
        }

        private static void toolBar_Loaded(object sender, RoutedEventArgs e)
        {
            ChangeOverFlowGridVisibility(sender as ToolBar);
        }

        private static void ChangeOverFlowGridVisibility(ToolBar toolBar)
        {
            // A template without this part leaves the toolbar unchanged.
            FrameworkElement overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overflowGrid != null)
            {
                // Collapsed rather than Hidden, so the grid takes no layout space when there is
                // nothing to overflow.
                overflowGrid.Visibility = toolBar.HasOverflowItems ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
