/*
 * Lets XAML switch page activation on or off for any Control through the attached bool
 * IsAutoRefresh. Setting it true hooks the control's Loaded and Unloaded events. Loaded then calls
 * OnActive on the control's DataContext when that is an IPageActive and the control is visible,
 * and Unloaded calls OnDeactive on it. Setting it false unhooks both handlers, and elements that
 * are not Controls are ignored.
 */
namespace Welbetor.Dtm.EddlViewControl.ViewModels.Extentions
{
    using System.Windows;
    using System.Windows.Controls;
    /// <summary> 
    /// Provides an AutoRefresh WPF attached property for any object deriving from UIElement. 
    /// </summary> 
    public class AutoRefreshBehavior
    {

        /// <summary>
        /// Defaults to false, and the callback only fires on a real change, so the handlers are
        /// added once per false-to-true switch.
        /// </summary>
        public static readonly DependencyProperty IsAutoRefreshProperty =
            DependencyProperty.RegisterAttached("IsAutoRefresh",
                                                 typeof(bool),
                                                 typeof(AutoRefreshBehavior),
                                                 new FrameworkPropertyMetadata(false,
                                                     new PropertyChangedCallback(OnBehaviorChanged))
                                                 );


        public static bool GetIsAutoRefresh(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAutoRefreshProperty);
        }

        public static void SetIsAutoRefresh(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAutoRefreshProperty, value);
        }

        public static void OnBehaviorChanged(DependencyObject sender,
                                           DependencyPropertyChangedEventArgs e)
        {
            Control control = sender as Control;

            if (control == null)
                return;

            // Reads back the value just stored, which equals e.NewValue here.
            bool isAutoRefresh = (bool)GetIsAutoRefresh(sender);

            if (isAutoRefresh)
            {
                control.Loaded += new RoutedEventHandler(control_Loaded);
                control.Unloaded += new RoutedEventHandler(control_Unloaded);
            }
            else
            {
                // Removal works with fresh delegate objects because delegates to the same static
                // method compare equal.
                control.Loaded -= new RoutedEventHandler(control_Loaded);
                control.Unloaded -= new RoutedEventHandler(control_Unloaded);
            }
        }

        /// <summary>
        /// Unlike control_Loaded it does not check IsVisible, so OnDeactive runs even for a control
        /// that never got OnActive.
        /// </summary>
        static void control_Unloaded(object sender, RoutedEventArgs e)
        {
            Control ctrl = sender as Control;
            if (ctrl != null)
            {
                IPageActive vm = ctrl.DataContext as IPageActive;
                if (vm != null)
                {
                    vm.OnDeactive();
                }
            }
            return;
        }

        static void control_Loaded(object sender, RoutedEventArgs e)
        {
            Control ctrl = sender as Control;
            if (ctrl != null && ctrl.IsVisible)
            {
                IPageActive vm = ctrl.DataContext as IPageActive;
                if (vm != null)
                {
                    vm.OnActive();
                }
            }
            return;
        }
    }
}
