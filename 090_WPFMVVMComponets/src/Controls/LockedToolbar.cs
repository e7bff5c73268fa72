/*
 * Hides the ToolBar's overflow area once the control is loaded, by collapsing the "OverflowGrid"
 * template part and zeroing the margin of "MainPanelBorder". Either part may be absent from the
 * template; the missing one is left alone.
 */
using System.Windows.Controls;

namespace WPF.MVVM.Componets.Controls
{
    /// <summary>
    /// 此控件用于解决WPF中ToolBar控件不能禁用
    /// </summary>
    public class LockedToolbar : ToolBar
    {
        public LockedToolbar()
        {
            this.Loaded += LockedToolbar_Loaded;
        }

        void LockedToolbar_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Run on Loaded because template parts can only be found once the template has been
            // applied.
            var overflowGrid = this.Template.FindName("OverflowGrid", this) as System.Windows.FrameworkElement;
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = System.Windows.Visibility.Collapsed;
            }

            var mainPanelBorder = this.Template.FindName("MainPanelBorder", this) as System.Windows.FrameworkElement;
            if (mainPanelBorder != null)
            {
                mainPanelBorder.Margin = new System.Windows.Thickness(0);
            }
        }
    }
}
