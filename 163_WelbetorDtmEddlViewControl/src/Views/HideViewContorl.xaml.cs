/*
 * A toggle button tied to one target element, whose shown-or-collapsed state is kept as the
 * attached ViewVisible property on that target rather than on this control. A click flips the
 * value, raises TargetViewVisibleChanged with the target, and then redraws the two arrow paths.
 * Loaded and Unloaded redraw the paths from the stored value without changing it. The value set
 * here is only stored, so subscribers to the event act on the new state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Diagnostics.CodeAnalysis;
using Welbetor.Dtm.EddlViewControl.DashBoard;

namespace Welbetor.Dtm.EddlViewControl.Views
{
    public partial class HideViewContorl : UserControl
    {
        #region Attached Property For View Visible

        /// <summary>
        /// Attached to the target element, not to this control. An element that was never set reads
        /// as Visible, so the first click collapses it.
        /// </summary>
        public static readonly DependencyProperty ViewVisibleProperty = DependencyProperty.RegisterAttached("ViewVisible", typeof(ViewVisibleTypes), typeof(HideViewContorl), new PropertyMetadata(ViewVisibleTypes.Visible, OnViewVisibleChanged));

        private static void OnViewVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static ViewVisibleTypes GetViewVisible(DependencyObject dp)
        {
            return (ViewVisibleTypes)dp.GetValue(ViewVisibleProperty);
        }

        public static void SetViewVisible(DependencyObject dp, ViewVisibleTypes value)
        {
            dp.SetValue(ViewVisibleProperty, value);
        }

        #endregion

        public UIElement TargetElement
        {
            get;
            private set;
        }

        public UIElement OrientationTargetElement
        {
            get;
            private set;
        }

        /// <summary>
        /// The target is stored before InitializeComponent. A null target is accepted, and then
        /// clicks and path updates do nothing.
        /// </summary>
        public HideViewContorl(UIElement targetElement)
        {
            TargetElement = targetElement;

            this.InitializeComponent();

            this.Loaded += new RoutedEventHandler(HideViewContorl_Loaded);
            this.Unloaded += new RoutedEventHandler(HideViewContorl_Unloaded);
        }

        private void HideViewContorl_Unloaded(object sender, RoutedEventArgs e)
        {
            UpdateViewVisible();
        }

        void HideViewContorl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateViewVisible();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (null != TargetElement)
            {
                ViewVisibleTypes _viD = GetViewVisible(TargetElement);

                // Visible becomes Collapsed, and any other value becomes Visible.
                SetViewVisible(TargetElement, ViewVisibleTypes.Visible == _viD ? ViewVisibleTypes.Collapsed : ViewVisibleTypes.Visible);

                // Raised after SetViewVisible, so handlers that read the args' ViewVisible see the
                // new value. The paths are redrawn after the handlers return.
                RaiseTargetViewVisibleChanged(TargetElement);

                UpdateViewVisible();
            }
        }

        private void UpdateViewVisible()
        {
            if (null != TargetElement)
            {
                ViewVisibleTypes _viD = GetViewVisible(TargetElement);

                // pathShow appears when the target is not Visible and pathHide when it is. Hidden
                // keeps each path's layout space, so the button does not resize when it toggles.
                pathShow.Visibility = (ViewVisibleTypes.Visible == _viD) ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
                pathHide.Visibility = (ViewVisibleTypes.Visible == _viD) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            }
        }

        #region ViewVisible Change

        /// <summary>
        /// Raised only from a click, not when code calls SetViewVisible directly.
        /// </summary>
        public event EventHandler<TargetViewVisibleChangedArgs> TargetViewVisibleChanged;

        private void RaiseTargetViewVisibleChanged(UIElement targetEle)
        {
            if (null != TargetViewVisibleChanged)
            {
                TargetViewVisibleChanged(this, new TargetViewVisibleChangedArgs(targetEle));
            }
        }

        #endregion

    }
}
