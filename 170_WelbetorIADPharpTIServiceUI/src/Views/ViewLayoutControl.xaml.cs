/*
 * Provides a toggle that switches a target element between layouts through the ViewLayout attached
 * property it defines. The target is fixed at construction. Clicking flips the target's layout
 * between Normal and Horiz, and the two path glyphs are shown or hidden from the current value on
 * load, on unload and after each click. The property defaults to Horiz and its change callback is
 * empty, so values set elsewhere show only on the next load, unload or click.
 */
using System.Windows;
using System.Windows.Controls;

namespace Welbetor.IA.DPharpTI.Service.UI.Views
{
    /// <summary>
    /// Interaction logic for ViewLayoutControl.xaml
    /// </summary>
    public partial class ViewLayoutControl : UserControl
    {

        public ViewLayoutControl(UIElement targetElement)
        {
            // The target is stored before InitializeComponent, so it is already set when the
            // XAML-built parts exist.
            TargetElement = targetElement;
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(ViewLayoutControl_Loaded);
            this.Unloaded += new RoutedEventHandler(ViewLayoutControl_Unloaded);
        }

        void ViewLayoutControl_Unloaded(object sender, RoutedEventArgs e)
        {
            UpdateViewVisible();
        }

        void ViewLayoutControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateViewVisible();
        }

        private void UpdateViewVisible()
        {
            if (TargetElement != null)
            {
                ViewLayoutTypes type = GetViewLayout(TargetElement);
                // Normal shows only the horizontal path, Horiz shows both paths, and Vertical
                // shows only the vertical path.
                pathVertical.Visibility = type == ViewLayoutTypes.Normal ? Visibility.Hidden : Visibility.Visible;
                pathHoriz.Visibility = type == ViewLayoutTypes.Vertical ? Visibility.Hidden : Visibility.Visible;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (TargetElement != null)
            {
                ViewLayoutTypes type = GetViewLayout(TargetElement);
                // Normal switches to Horiz; any other layout, including Vertical, switches back to
                // Normal.
                SetViewLayout(TargetElement, type == ViewLayoutTypes.Normal ? ViewLayoutTypes.Horiz : ViewLayoutTypes.Normal);
                UpdateViewVisible();
            }
        }

        public UIElement TargetElement
        {
            get;
            private set;
        }

        /// <summary>
        /// Defaults to Horiz, so an element on which the property was never set reports Horiz.
        /// </summary>
        public static readonly DependencyProperty ViewLayoutProperty = DependencyProperty.RegisterAttached(
         "ViewLayout", typeof(ViewLayoutTypes), typeof(ViewLayoutControl), new PropertyMetadata(ViewLayoutTypes.Horiz, OnViewLayoutChanged));

        static void OnViewLayoutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }
        public static ViewLayoutTypes GetViewLayout(DependencyObject dp)
        {
            return (ViewLayoutTypes)dp.GetValue(ViewLayoutProperty);
        }
        public static void SetViewLayout(DependencyObject dp, ViewLayoutTypes value)
        {
            dp.SetValue(ViewLayoutProperty, value);
        }
    }
}
